namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 出错控件边框闪烁的样式。
    /// </summary>
    public enum BorderFlashTypeEnum
    {
        /// <summary>
        /// 单线边框。
        /// </summary>
        Single,
        /// <summary>
        /// 双线边框。
        /// </summary>
        DoubleArrow
    }
}
