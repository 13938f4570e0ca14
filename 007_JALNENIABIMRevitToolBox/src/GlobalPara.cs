namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 全局绘图参数
    /// </summary>
    public static class GlobalPara
    {
        /// <summary>
        /// 长度单位比: metres per foot, the model's internal length unit.
        /// </summary>
        public static double LenUnitRatio = 0.3048;
    }
}
