/*
 * A ListView row that also acts as a tree node. It owns a child collection, knows its parent and
 * the collection holding it, and reaches its TreeListView through that collection. Changing
 * Expanded asks the view to rebuild its rows.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// TreeListView的节点：一行列表项，带子节点和展开状态。
    /// </summary>
    public class TreeListViewItem : ListViewItem
    {
        private bool expanded;

        public TreeListViewItem(string text)
            : base(text)
        {
            Items = new TreeListViewItemCollection(this);
        }

        /// <summary>
        /// 子节点。
        /// </summary>
        public TreeListViewItemCollection Items { get; private set; }

        /// <summary>
        /// 父节点，根节点为null。
        /// </summary>
        public TreeListViewItem Parent { get; internal set; }

        /// <summary>
        /// 所在的集合。
        /// </summary>
        internal TreeListViewItemCollection Container { get; set; }

        /// <summary>
        /// 所属的TreeListView，未加入时为null。
        /// </summary>
        public TreeListView TreeListView
        {
            // Resolved through the holding collection on every call, so a deeply nested node gets
            // the view that owns its root collection.
            get { return Container == null ? null : Container.TreeListView; }
        }

        /// <summary>
        /// 层级，根节点为0。
        /// </summary>
        public int Level
        {
            // Computed by walking up the parents: a child of a child of a root gives 2, which
            // RefreshRows uses as the row indent.
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        /// <summary>
        /// 是否展开：展开时子节点显示在其下方。
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                // Returning early on an unchanged value avoids a needless row rebuild and a
                // repeated event.
                if (expanded == value)
                {
                    return;
                }
                expanded = value;
                if (TreeListView != null)
                {
                    TreeListView.OnExpandedChanged(this);
                }
            }
        }
    }
}
