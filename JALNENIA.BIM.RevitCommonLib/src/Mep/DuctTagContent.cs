using System;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 风管标注文字内容枚举类。
    /// </summary>
    [Flags]
    public enum DuctTagContent
    {
        /// <summary>
        /// Values are single bits, so they combine; for example, Size | Flux is 9.
        /// </summary>
        None = 0,
        Size = 1,
        Level = 2,
        System = 4,
        Flux = 8,
        Speed = 16
    }
}
