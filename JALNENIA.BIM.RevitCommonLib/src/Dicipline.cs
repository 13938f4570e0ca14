namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 专业分类。
    /// </summary>
    public enum Dicipline
    {
        /// <summary>
        /// 建筑专业。
        /// </summary>
        Architectural = 0,
        /// <summary>
        /// 结构专业。
        /// </summary>
        Structural,
        /// <summary>
        /// 机械专业。
        /// </summary>
        Mechanical,
        /// <summary>
        /// 电气专业。
        /// </summary>
        Electrical,
        /// <summary>
        /// 管道专业。
        /// </summary>
        Plumbing
    }
}
