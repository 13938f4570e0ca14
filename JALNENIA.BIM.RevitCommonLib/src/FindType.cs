using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// TreeListView.FindNode的查找方式，可组合。
    /// </summary>
    [Flags]
    public enum FindType
    {
        /// <summary>
        /// 按文字或Tag匹配。
        /// </summary>
        NameOrTag = 1,
        /// <summary>
        /// 部分包含即匹配。
        /// </summary>
        IncludePartial = 2
    }
}
