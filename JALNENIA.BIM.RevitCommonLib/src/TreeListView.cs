/*
 * Turns a ListView into a tree. Nodes live in TreeListViewItemCollection trees hanging off Items,
 * and RefreshRows rebuilds the real ListView rows from the nodes under expanded parents, indented
 * by depth. Node collections and items call back into RefreshRows and OnExpandedChanged when nodes
 * are added, cleared, expanded or collapsed, so the displayed rows follow the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 树形列表：带复选框的详细列表，行按层级缩进，展开的节点其子节点显示在下方。双击节点展开或收起。
    /// </summary>
    public class TreeListView : ListView
    {
        /// <summary>
        /// True while RefreshRows re-adds rows, so the check overrides below keep check events
        /// raised during that rebuild from reaching handlers.
        /// </summary>
        private bool refreshing;

        public TreeListView()
        {
            View = View.Details;
            CheckBoxes = true;
            FullRowSelect = true;
            // Items hides ListView.Items and holds only root nodes, while base.Items holds the
            // flattened visible rows.
            Items = new TreeListViewItemCollection(this);
        }

        /// <summary>
        /// 根节点。
        /// </summary>
        public new TreeListViewItemCollection Items { get; private set; }

        /// <summary>
        /// 所有被勾选的节点（含收起未显示的）。
        /// </summary>
        public new TreeListViewItem[] CheckedItems
        {
            get { return AllItems(Items).Where(item => item.Checked).ToArray(); }
        }

        /// <summary>
        /// 当前选中的节点，没有时为null。
        /// </summary>
        public TreeListViewItem SelectedItem
        {
            get { return SelectedItems.Count == 0 ? null : SelectedItems[0] as TreeListViewItem; }
        }

        /// <summary>
        /// 点击某行的单元格时触发。
        /// </summary>
        public event EventHandler SubItemClicked;

        public event EventHandler<TreeListViewEventArgs> AfterExpand;

        public event EventHandler<TreeListViewEventArgs> AfterCollapse;

        /// <summary>
        /// 展开所有节点。
        /// </summary>
        public void ExpandAll()
        {
            // Each node whose state changes triggers its own RefreshRows and AfterExpand, so with
            // n collapsed nodes in an attached view the rows are rebuilt up to n times.
            foreach (TreeListViewItem item in AllItems(Items))
            {
                item.Expanded = true;
            }
        }

        /// <summary>
        /// 取消所有节点的勾选。
        /// </summary>
        public void UnCheckAll()
        {
            foreach (TreeListViewItem item in AllItems(Items))
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// 按深度优先查找第一个文字（或Tag文字）匹配的节点，找不到返回null。
        /// </summary>
        public TreeListViewItem FindNode(FindType findType, string text)
        {
            // IncludePartial and NameOrTag are tested as bit flags. For example, with
            // IncludePartial the text 墙 matches a node text 外墙; without it only an exact 墙
            // matches.
            Func<string, bool> match = s => s != null &&
                ((findType & FindType.IncludePartial) != 0 ? s.Contains(text) : s == text);
            return AllItems(Items).FirstOrDefault(item => match(item.Text) ||
                ((findType & FindType.NameOrTag) != 0 && item.Tag != null && match(item.Tag.ToString())));
        }

        /// <summary>
        /// Depth-first pre-order over every node, collapsed or not: expanded root A with collapsed
        /// child B holding C yields A, B, C.
        /// </summary>
        private static IEnumerable<TreeListViewItem> AllItems(IEnumerable<TreeListViewItem> items)
        {
            foreach (TreeListViewItem item in items)
            {
                yield return item;
                foreach (TreeListViewItem sub in AllItems(item.Items))
                {
                    yield return sub;
                }
            }
        }

        /// <summary>
        /// Same order as AllItems but descends only into expanded nodes, so the tree above yields
        /// A, B.
        /// </summary>
        private static IEnumerable<TreeListViewItem> VisibleItems(IEnumerable<TreeListViewItem> items)
        {
            foreach (TreeListViewItem item in items)
            {
                yield return item;
                if (item.Expanded)
                {
                    foreach (TreeListViewItem sub in VisibleItems(item.Items))
                    {
                        yield return sub;
                    }
                }
            }
        }

        /// <summary>
        /// 重排显示的行；其间不触发勾选事件。
        /// </summary>
        internal void RefreshRows()
        {
            refreshing = true;
            try
            {
                BeginUpdate();
                // All rows are rebuilt from scratch, and IndentCount makes the ListView indent
                // each row by its tree depth.
                base.Items.Clear();
                foreach (TreeListViewItem item in VisibleItems(Items))
                {
                    item.IndentCount = item.Level;
                    base.Items.Add(item);
                }
                EndUpdate();
            }
            finally
            {
                refreshing = false;
            }
        }

        internal void OnExpandedChanged(TreeListViewItem item)
        {
            RefreshRows();
            // Rows are rebuilt before the event is raised so handlers see the new layout, and the
            // node's new state picks which event fires.
            EventHandler<TreeListViewEventArgs> handler = item.Expanded ? AfterExpand : AfterCollapse;
            if (handler != null)
            {
                handler(this, new TreeListViewEventArgs(item));
            }
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (!refreshing)
            {
                base.OnItemCheck(ice);
            }
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (!refreshing)
            {
                base.OnItemChecked(e);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            // The event fires only when the click lands on a cell of a row, not on empty space.
            if (hit.SubItem != null && SubItemClicked != null)
            {
                SubItemClicked(this, EventArgs.Empty);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Only nodes with children toggle, and each toggle rebuilds the rows through the
            // Expanded setter.
            if (SelectedItem != null && SelectedItem.Items.Count > 0)
            {
                SelectedItem.Expanded = !SelectedItem.Expanded;
            }
        }
    }
}
