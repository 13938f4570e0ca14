/*
 * Lists the table names of a DataSet in table order; an empty DataSet gives an empty list.
 */
using System.Collections.Generic;
using System.Data;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class DataSetExtension
    {
        /// <summary>
        /// 数据集中各表的名称，按表的顺序。
        /// </summary>
        public static List<string> Copy2NamedTablesList(this DataSet dataSet)
        {
            var names = new List<string>();
            foreach (DataTable table in dataSet.Tables) names.Add(table.TableName);
            return names;
        }
    }
}
