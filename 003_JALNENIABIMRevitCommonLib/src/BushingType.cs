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
        Rectangle
    }
}
