/*
 * Stores the root nodes of a TreeListView or the children of one node. It sets the parent and
 * container links of each added node, and asks the owning view to rebuild its rows after every Add
 * or Clear.
 */
using System.Collections;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// TreeListView的根节点集合或一个节点的子节点集合。
    /// </summary>
    public class TreeListViewItemCollection : IEnumerable<TreeListViewItem>
    {
        private readonly List<TreeListViewItem> items = new List<TreeListViewItem>();
        private readonly TreeListView owner;
        private readonly TreeListViewItem parent;

        internal TreeListViewItemCollection(TreeListView owner)
        {
            this.owner = owner;
        }

        internal TreeListViewItemCollection(TreeListViewItem parent)
        {
            this.parent = parent;
        }

        internal TreeListView TreeListView
        {
            // A root collection has owner set. A child collection asks its parent node, which
            // climbs through its own container up to the root, giving null if the chain is not
            // attached to a view.
            get { return owner ?? parent.TreeListView; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public TreeListViewItem this[int index]
        {
            get { return items[index]; }
        }

        public TreeListViewItem Add(TreeListViewItem item)
        {
            // For a root collection parent is null, so the nodes added there get Level 0.
            item.Parent = parent;
            item.Container = this;
            items.Add(item);
            Refresh();
            return item;
        }

        public void Clear()
        {
            items.Clear();
            Refresh();
        }

        private void Refresh()
        {
            if (TreeListView != null)
            {
                TreeListView.RefreshRows();
            }
        }

        public IEnumerator<TreeListViewItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
