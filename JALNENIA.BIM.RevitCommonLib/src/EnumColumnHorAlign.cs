namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 列的水平对齐。general 为默认值。
    /// </summary>
    public enum EnumColumnHorAlign
    {
        general,
        left,
        center,
        right
    }
}
