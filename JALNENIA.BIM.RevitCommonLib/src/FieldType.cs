namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 明细表字段类型枚举类
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Values are set explicitly from 0 to 13. INNER is 0, so it is the default of an unset
        /// field.
        /// </summary>
        INNER = 0,
        REVIT = 1,
        TONGJIEXP = 2,
        CALCEXP = 3,
        LAMBDAEXP = 4,
        SUBTABLE = 5,
        CUSTOM = 6,
        Number = 7,
        Text = 8,
        Formula = 9,
        CalcStatistics_Simple = 10,
        CalcStatistics_Statistics = 11,
        CalcStatistics_Expression = 12,
        CalcCustomCol = 13,
    }
}
