/*
 * Selects which of three table layouts a table uses.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格的用途：明细（多列）、统计（一列）、列表（列编号和矩阵表格名称两列）。
    /// </summary>
    public enum UseFieldType
    {
        Detail,
        Count,
        List
    }
}
