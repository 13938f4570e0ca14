namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// AutoSizeComboBox下拉列表宽度的调整方式。
    /// </summary>
    public enum AutoSizeMode
    {
        /// <summary>
        /// 不调整。
        /// </summary>
        None,
        /// <summary>
        /// 打开时按当前各项的最大宽度调整。
        /// </summary>
        Current
    }
}
