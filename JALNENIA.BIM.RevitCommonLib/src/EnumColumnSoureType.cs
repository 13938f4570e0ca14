/*
 * Values are implicit, Instance 0 through MatrixTable 4; reordering changes them.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格列的来源：实例属性、类型属性、计算列、数据列、矩阵表格。
    /// </summary>
    public enum EnumColumnSoureType
    {
        Instance,
        Type,
        Calc,
        Data,
        MatrixTable
    }
}
