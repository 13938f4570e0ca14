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
        Exists
    }
}
