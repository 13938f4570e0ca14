/*
 * Serialisable table definitions. LZTableDefine holds the category, column, grouping, sort and
 * style settings. DetailTableDefine adds its matrix sub-tables, and ListFieldDefine and
 * SortAndGroup are the smaller parts.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格定义：选用的类别、列、分组和排序、表格样式与用途。由 FormTableDefine 编辑。
    /// </summary>
    public class LZTableDefine
    {
        /// <summary>
        /// 自定义类别的名称（没有对应的 Revit 类别）。
        /// </summary>
        public string CustomCategory { get; set; } = "自定义类别";
        /// <summary>
        /// Starts as an empty list rather than null, as do SystemColumns, lzColDefineList and
        /// ListField.
        /// </summary>
        public List<string> Catlist { get; set; } = new List<string>();       //选用的类别名称
        public List<string> SystemColumns { get; set; } = new List<string>(); //系统列（含自定义类别时列出其名称）
        public string TableName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Typed as object, so what it holds depends on the caller. For a list table it holds the
        /// chosen category's Id.
        /// </summary>
        public object Tag { get; set; }                 //列表表格：所选类别的 ID
        public List<LZColumnDefine> lzColDefineList { get; set; } = new List<LZColumnDefine>();
        /// <summary>
        /// Starts null, unlike the initialised lists. SortList also starts null, so readers must
        /// check both.
        /// </summary>
        public List<LZColumnDefine> GroupColumns { get; set; }
        public List<SortAndGroup> SortList { get; set; }
        public ListFieldDefine ListField { get; set; } = new ListFieldDefine();
        public EnumTableStyle SourceGridStyle { get; set; }
        public UseFieldType UseFieldType { get; set; }
    }

    /// <summary>
    /// 明细表格定义：含其中的矩阵表格。
    /// </summary>
    public class DetailTableDefine : LZTableDefine
    {
        /// <summary>
        /// Starts empty. Entries are created from matrix columns.
        /// </summary>
        public List<LZMarixTableDefine> SubTables { get; set; } = new List<LZMarixTableDefine>();
    }

    /// <summary>
    /// 列表表格的两列：列编号和矩阵表格名称。
    /// </summary>
    public class ListFieldDefine
    {
        public string GroupName { get; set; }
        public string MatrixTableName { get; set; }
    }

    /// <summary>
    /// 排序项：名称和所排序的列。
    /// </summary>
    public class SortAndGroup
    {
        public string Item1 { get; set; }
        /// <summary>
        /// A new entry starts with a blank column definition rather than null.
        /// </summary>
        public LZColumnDefine ColumnDefine { get; set; } = new LZColumnDefine();
    }
}
