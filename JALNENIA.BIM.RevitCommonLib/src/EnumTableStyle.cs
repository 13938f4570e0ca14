/*
 * Two table styles; DETAIL is 0, so it is the enum default.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格样式：明细表格、矩阵表格。
    /// </summary>
    public enum EnumTableStyle
    {
        DETAIL,
        MARIX
    }
}
