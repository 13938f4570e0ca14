namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 过滤规则。
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// 按族名、类型名过滤。
        /// </summary>
        BySymbol = 0,
        /// <summary>
        /// 按设置过滤。
        /// </summary>
        ByParameter = 1,
        /// <summary>
        /// 按类型分组（同BySymbol）。
        /// </summary>
        ByClass = BySymbol,
        /// <summary>
        /// 按族名分组（同ByParameter）。
        /// </summary>
        ByName = ByParameter
    }
}
