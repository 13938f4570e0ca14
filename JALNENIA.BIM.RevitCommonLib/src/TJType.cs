namespace JALNENIA.BIM.RevitCommonLib
{
    public enum TJType
    {
        /// <summary>
        /// None takes 0, so Count through Exists get 1 to 8, the same numbers as in
        /// AggregateFunction.
        /// </summary>
        None,
        Count,
        Sum,
        First,
        Last,
        Average,
        Max,
        Min,
        Exists,
        /// <summary>
        /// 不统计：与 None 同值，新列的默认值。
        /// </summary>
        TJ_Nothing = None,
        /// <summary>
        /// 表格统计。
        /// </summary>
        TJ_TABLE = 9
    }
}
