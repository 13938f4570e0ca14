using System;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class ListViewHelper
    {
        /// <summary>
        /// ColumnClick handler. It does nothing unless sender is a ListView.
        /// </summary>
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if ((sender == null) || !(sender is ListView))
                return;
            ListView lv = (ListView)sender;

            ListViewColumnSorter lvwColumnSorter = null;
            if (lv.ListViewItemSorter == null)
            {
                lvwColumnSorter = new ListViewColumnSorter();

                lv.ListViewItemSorter = lvwColumnSorter;
            }
            else
            {
                // Throws InvalidCastException if another kind of sorter is already attached.
                lvwColumnSorter = (ListViewColumnSorter)lv.ListViewItemSorter;
            }
            // Clicking the same column flips the order. A new column always starts ascending.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {

                    lvwColumnSorter.Order = SortOrder.Descending;
                }

                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }

            else
            {

                lvwColumnSorter.SortColumn = e.Column;

                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            lv.Sort();
        }
    }
}
