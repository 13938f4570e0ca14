namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 洞口类型。
    /// </summary>
    public enum OpeningType
    {
        /// <summary>
        /// 矩形洞。
        /// </summary>
        Rectangle = 0,
        /// <summary>
        /// 圆形洞。
        /// </summary>
        Circular,
        /// <summary>
        /// 外扩偏移洞口。
        /// </summary>
        Offset,
    }
}
