using System;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 管道标注文字内容枚举类
    /// </summary>
    [Flags]
    public enum PipeTagContent
    {
        /// <summary>
        /// None is 0 and holds no bit. HasFlag(None) is always true, so test None by comparing with
        /// 0.
        /// </summary>
        None = 0,
        Diameter = 1,
        Level = 2,
        System = 4,
        Number = 8
    }
}
