/*
 * Wraps a SourceGrid column together with its field name and display name.
 */
using SourceGrid;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格列：网格的一列 (Grid.Columns.Add() 的结果) 及其字段名和显示名
    /// </summary>
    public class LZColoun
    {
        public LZColoun(Column column)
        {
            Column = column;
        }

        public Column Column { get; }

        public string ColumnName { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Allows the result of Columns.Add() to be assigned straight to an LZColoun. ColumnName
        /// and DisplayName then stay null until set.
        /// </summary>
        public static implicit operator LZColoun(Column column)
        {
            return new LZColoun(column);
        }
    }
}
