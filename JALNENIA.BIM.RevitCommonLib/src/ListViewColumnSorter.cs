/*
 * A WinForms ListView comparer for one column. It compares numerically when both cells parse as
 * numbers, otherwise case-insensitively. SortOrder sets the sign of the result.
 */
using System.Collections;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// ListView的列排序器：按SortColumn列的文字排序，两项都是数字时按数值排序。
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Used when either cell is not a number.
        /// </summary>
        private readonly CaseInsensitiveComparer _textComparer = new CaseInsensitiveComparer();

        /// <summary>
        /// 排序的列。
        /// </summary>
        public int SortColumn { get; set; }

        /// <summary>
        /// 排序方式；None时不排序。
        /// </summary>
        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            string a = ColumnText((ListViewItem)x);
            string b = ColumnText((ListViewItem)y);
            double da, db;
            // For "10" against "9", the numeric path puts 10 after 9, while text order would put
            // "10" first. Parsing uses the current culture.
            int result = double.TryParse(a, out da) && double.TryParse(b, out db)
                ? da.CompareTo(db)
                : _textComparer.Compare(a, b);
            if (Order == SortOrder.Ascending) return result;
            if (Order == SortOrder.Descending) return -result;
            // With Order None every pair is equal, which leaves the order unchanged.
            return 0;
        }

        private string ColumnText(ListViewItem item)
        {
            // A row that is missing this column compares as "".
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
        }
    }
}
