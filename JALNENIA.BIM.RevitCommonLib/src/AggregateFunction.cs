namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 设计统计函数。
    /// </summary>
    public enum AggregateFunction
    {
        /// <summary>
        /// 个数。
        /// </summary>
        Count = 1,
        /// <summary>
        /// 汇总。
        /// </summary>
        Sum = 2,
        /// <summary>
        /// 第一个。
        /// </summary>
        First = 3,
        /// <summary>
        /// 最后一个。
        /// </summary>
        Last = 4,
        /// <summary>
        /// 均值。
        /// </summary>
        Average = 5,
        /// <summary>
        /// 最大值。
        /// </summary>
        Max = 6,
        /// <summary>
        /// 最小值。
        /// </summary>
        Min = 7,
        /// <summary>
        /// 是否含有。
        /// </summary>
        Exists = 8
    }
}
