namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Position of the level head symbol.
    /// </summary>
    public enum LevelHeadsTyle
    {
        /// <summary>
        /// 无轴头
        /// </summary>
        None,
        /// <summary>
        /// 中
        /// </summary>
        Center,
        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 下
        /// </summary>
        Down,
        /// <summary>
        /// 右侧标高（简单楼层符号）
        /// </summary>
        HeightRight,
        /// <summary>
        /// 复杂楼层符号
        /// </summary>
        levelHDseven
    }

}
