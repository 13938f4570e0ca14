using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 破洞报告的转换：差集说明、预览表、待开洞记录、开洞结果文字
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 差集记录(构件在模型中不存在的洞口)逐条转为说明文字
        /// </summary>
        public static List<string> ConvertDiffResultIntoList(DataTable diffTable)
        {
            return diffTable.Rows.Cast<DataRow>()
                .Select(dr => string.Format("洞口{0}：构件{1}在模型中不存在", dr["MEPPunchA_ID"], dr["构件ID"])).ToList();
        }

        /// <summary>
        /// 预览表：报告中尚未开洞的记录
        /// </summary>
        public static DataTable ConvertDiffResultIntoTable(DataTable reportTable, DataTable notJoinTable)
        {
            var notJoinIds = new HashSet<string>(notJoinTable.Rows.Cast<DataRow>().Select(dr => dr["MEPPunchA_ID"].ToString()));
            var table = reportTable.Clone();
            foreach (DataRow dr in reportTable.Rows)
            {
                if (notJoinIds.Contains(dr["MEPPunchA_ID"].ToString()))
                {
                    table.ImportRow(dr);
                }
            }

            return table;
        }

        /// <summary>
        /// 选中的预览行转为待开洞记录
        /// </summary>
        public static List<DataRow> ConvertDataTableToNotJoinList(DataTable table)
        {
            return table.Rows.Cast<DataRow>().ToList();
        }

        /// <summary>
        /// 开洞结果转为文字：标题，然后每个洞口一行；withIds时行首为洞口ID
        /// </summary>
        public static string ToText<T>(this IEnumerable<Tuple<T, string>> results, string caption, bool withIds)
            where T : JALNENIA.BIM.RevitCommonLib.PunchBusinessLogic.TransNumber
        {
            var text = new StringBuilder(caption);
            foreach (var result in results)
            {
                text.AppendLine();
                text.Append(withIds ? result.Item1.ID.IntegerValue + " " + result.Item2 : result.Item2);
            }

            return text.ToString();
        }
    }
}
