namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 检索模式。
    /// </summary>
    public enum SearchMode
    {
        /// <summary>
        /// Folder is 0, so an unset SearchMode means Folder, not File.
        /// </summary>
        Folder = 0,
        File = 1,
        /// <summary>
        /// 按名称（型号）检索。
        /// </summary>
        Name = 2,
        /// <summary>
        /// 全部。
        /// </summary>
        All = 3
    }
}
