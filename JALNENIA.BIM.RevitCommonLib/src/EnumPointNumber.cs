namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 保留的小数位数：值 n 即 n 位小数（见 LZDataDefine.GetPointNumberNames）。
    /// </summary>
    public enum EnumPointNumber
    {
        无小数,
        保留1位,
        保留2位,
        保留3位,
        保留4位,
        保留5位,
        保留6位
    }
}
