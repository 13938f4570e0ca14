namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 套管类型。
    /// </summary>
    public enum BushingType
    {
        /// <summary>
        /// 圆形载入族。
        /// </summary>
        Circle = 0,
        /// <summary>
        /// 矩形载入族。
        /// </summary>
        Rectangle,
        /// <summary>
        /// 刚性防水套管(管道复制为套管)。
        /// </summary>
        CoatedPipe,
        /// <summary>
        /// 普通钢套管(管道复制为套管)。
        /// </summary>
        SleevePipe,
        /// <summary>
        /// 烟囱套管(载入族)。
        /// </summary>
        ChimneyPipe
    }
}
