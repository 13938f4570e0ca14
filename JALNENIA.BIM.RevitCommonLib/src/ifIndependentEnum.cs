namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 标记是否独立于图元
    /// </summary>
    public enum ifIndependentEnum
    {
        /// <summary>
        /// 依附于图元的标记
        /// </summary>
        NonIndepend = 0,
        /// <summary>
        /// 独立标记
        /// </summary>
        Independ
    }
}
