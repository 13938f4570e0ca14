namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 标注相对中心线的方向。
    /// </summary>
    public enum DirectionRelationToCenterLine
    {
        /// <summary>
        /// 未指定。
        /// </summary>
        None = 0,
        /// <summary>
        /// 中心线左侧。
        /// </summary>
        Left = 1,
        /// <summary>
        /// 中心线右侧。
        /// </summary>
        Right = 2
    }
}
