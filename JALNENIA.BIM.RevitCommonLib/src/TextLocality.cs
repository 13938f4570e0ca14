namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 设置文本的上下的位置。
    /// </summary>
    public enum TextLocality
    {
        /// <summary>
        /// 不设置位置，根据线位置决定。
        /// </summary>
        None = 0,
        /// <summary>
        /// 设置文本显示在线的上方。
        /// </summary>
        LineUp,
        /// <summary>
        /// 设置文本显示在线的下方。
        /// </summary>
        LineDown,
        /// <summary>
        /// 文本在引线下方。
        /// </summary>
        Below
    }
}
