/*
 * Builds the body of a WHERE clause from one DataRow. Each column gives an equality or an IS NULL
 * test, and the tests are joined with AND. Names are bracketed and literals are written according
 * to the value's type.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace RevitToolBox.RFDB
{
    /// <summary>
    /// 由数据行生成查询条件
    /// </summary>
    public static class RfaQueryWhere
    {
        /// <summary>
        /// 行中各列的值组成的WHERE条件（不含WHERE），如 [LZName] = 'FamilyPath' AND [LZValue] IS NULL
        /// </summary>
        public static string FromDataRow(DataRow row, DataColumnCollection columns)
        {
            List<string> conditions = new List<string>();
            foreach (DataColumn column in columns)
            {
                // Closing brackets are doubled, so a column named a]b becomes [a]]b].
                string name = "[" + column.ColumnName.Replace("]", "]]") + "]";
                object value = row[column];
                // Null and DBNull become IS NULL, since an "= NULL" comparison never matches in
                // SQL.
                if (value == null || value == DBNull.Value)
                {
                    conditions.Add(name + " IS NULL");
                }
                else if (value is string || value is DateTime || value is Guid)
                {
                    string text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : value.ToString();
                    // Single quotes are doubled, so the text it's becomes 'it''s'.
                    conditions.Add(name + " = '" + text.Replace("'", "''") + "'");
                }
                else if (value is bool)
                {
                    conditions.Add(name + " = " + ((bool)value ? "True" : "False"));
                }
                else
                {
                    // Other values use the invariant culture, so 1.5 is written with a dot
                    // whatever the machine's locale.
                    conditions.Add(name + " = " + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            // An empty column collection yields an empty string.
            return string.Join(" AND ", conditions);
        }
    }
}
