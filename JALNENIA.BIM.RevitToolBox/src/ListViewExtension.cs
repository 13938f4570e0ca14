/*
 * Extension methods on ListView for selecting or clearing every item and for running an action on
 * each item. All of them do nothing on an empty list.
 */
using System;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// ListView的扩展方法
    /// </summary>
    public static class ListViewExtension
    {
        /// <summary>
        /// 选中所有项
        /// </summary>
        public static void SelectAll(this ListView listView)
        {
            // Each item is set Selected in turn. This can raise selection change events once per
            // item.
            foreach (ListViewItem item in listView.Items)
                item.Selected = true;
        }

        /// <summary>
        /// 取消选中所有项
        /// </summary>
        public static void DeSelectAll(this ListView listView)
        {
            // Clearing SelectedItems deselects the items themselves; it does not remove them from
            // the list.
            listView.SelectedItems.Clear();
        }

        /// <summary>
        /// 对每一项执行action
        /// </summary>
        public static void GetItemsForeach(this ListView.ListViewItemCollection items, Action<ListViewItem> action)
        {
            foreach (ListViewItem item in items)
                action(item);
        }
    }
}
