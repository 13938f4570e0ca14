namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 字段的数据类型。FormCalc 把数据类型下拉框的序号直接转换为本枚举，所以值从 0 起连续。
    /// </summary>
    public enum FieldDataType
    {
        文本类型 = 0,
        数字类型 = 1,
        浮点类型 = 2,
        日期类型 = 3
    }
}
