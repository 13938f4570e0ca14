/*
 * Holds the table-definition limits, the header texts and the four common columns that every
 * category offers; ScheduleManage reads columnList to build the common-property tree nodes.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格定义的常量和公用属性列。
    /// </summary>
    public static class TableDefine
    {
        public const string FieldTipsTitle = "勾选字段加入表格；展开类别可选其实例属性和类型属性";
        /// <summary>
        /// Matrix tables allow at most 10 columns, other tables 50.
        /// </summary>
        public const int MARIX_TABLE_MAX_COLUMN_COUNT = 10;
        public const int TABLE_MAX_COLUMN_COUNT = 50;
        /// <summary>
        /// 定义表格的表头：列名、对齐、隐藏（统计和列表表格不用最后一列）。
        /// </summary>
        public static readonly string[] TABLE_COLUMN_DEFINE_SELECT = { "字段", "对齐", "隐藏" };

        /// <summary>
        /// 公用属性：各类别的构件都有的类型属性列。
        /// </summary>
        public static readonly List<LZColumnDefine> columnList = new List<LZColumnDefine>
        {
            Common("类别"), Common("族"), Common("类型"), Common("族与类型")
        };

        /// <summary>
        /// Each common column uses its name both as its display name and as its source, is typed as
        /// text and is read from the element type.
        /// </summary>
        private static LZColumnDefine Common(string name)
        {
            return new LZColumnDefine
            {
                ColumnName = name, SourceType = name, ColumnSourceType = EnumColumnSoureType.Type,
                DataType = "文本型", ColumnIsNeedHide = true, ColumnVisual = true
            };
        }
    }
}
