/*
 * Carries the node whose expanded state just changed to the AfterExpand and AfterCollapse handlers
 * of TreeListView.
 */
using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// TreeListView展开、收起事件参数。
    /// </summary>
    public class TreeListViewEventArgs : EventArgs
    {
        public TreeListViewEventArgs(TreeListViewItem item)
        {
            Item = item;
        }

        /// <summary>
        /// 展开或收起的节点。
        /// </summary>
        public TreeListViewItem Item { get; private set; }
    }
}
