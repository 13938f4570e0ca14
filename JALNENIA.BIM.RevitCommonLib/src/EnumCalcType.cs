namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 计算列的计算类型（见 LZDataDefine.GetCalcTypeNames）。
    /// </summary>
    public enum EnumCalcType
    {
        自定义统计
    }
}
