using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// A tree entry for the filter dialog. Owner is the list item that CreateItem made last, and
    /// Parent is set only by AddSub.
    /// </summary>
    public class Node
    {
        #region 成员变量

        private int _id;
        private string _name;
        private int _count;
        private int _depth;
        private IList<Node> _subNodes;
        private IList<Element> _elements;
        private IList<Parameter> _parametes;
        private NodeType _nodeType;
        private Node _parent;
        private TreeListViewItem _owner;
        private bool _isChecked;
        private bool _isExpanded;
        private bool _isGroupable;

        public bool IsGroupable { get { return _isGroupable; } set { _isGroupable = value; } }



        #endregion

        #region 属性

        public int Id { get { return _id; } set { _id = value; } }

        public string Name { get { return _name; } set { _name = value; } }

        public int Count { get { return _count; } set { _count = value; } }

        public int Depth { get { return _depth; } set { _depth = value; } }

        public bool IsChecked { get { return _isChecked; } set { _isChecked = value; } }

        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; } }

        public IList<Node> SubNodes { get { return _subNodes; } set { _subNodes = value; } }

        /// <summary>
        /// This is the same list that was passed to the constructor, so adding to it changes the
        /// caller's list too.
        /// </summary>
        public IList<Element> Elements { get { return _elements; } }

        public IList<Parameter> Parameters { get { return _parametes; } set { _parametes = value; } }

        public NodeType Type { get { return _nodeType; } set { _nodeType = value; } }

        public Node Parent { get { return _parent; } set { _parent = value; } }

        public TreeListViewItem Owner { get { return _owner; } set { _owner = value; } }

        #endregion

        #region 构造函数

        public Node(string name, int count, int depth, NodeType ntype, IList<Element> elements)
        {
            Name = name;
            Count = count;
            Depth = depth;
            Type = ntype;
            _elements = elements;
        }

        #endregion

        #region 方法

        public bool HasSubNodes { get { return SubNodes != null && SubNodes.Count != 0; } }

        public bool HasParameters { get { return Parameters != null && Parameters.Count != 0; } }

        /// <summary>
        /// Creates the child list on first use and links the child back to this node.
        /// </summary>
        public void AddSub(Node sub)
        {
            if (SubNodes == null)
            {
                SubNodes = new List<Node>();
            }

            sub.Parent = this;
            SubNodes.Add(sub);
        }

        /// <summary>
        /// Children removed here keep their Parent reference.
        /// </summary>
        public void ClearSub()
        {
            if (SubNodes != null)
            {
                SubNodes.Clear();
            }
        }

        /// <summary>
        /// Each call creates a new item and repoints Owner to it, so only the latest item is driven
        /// by check and expand operations.
        /// </summary>
        public TreeListViewItem CreateItem()
        {
            TreeListViewItem item = new TreeListViewItem(Name + ": Here will be show other props here for User!");
            item.Tag = this;
            item.ForeColor = System.Drawing.Color.Black;
            item.Checked = IsChecked;
            item.Expanded = IsExpanded;
            Owner = item;
            return item;
        }

        /// <summary>
        /// Only Category nodes feed the selection in FilterForm.SelectEle.
        /// </summary>
        public enum NodeType
        {
            Category,
            Family,
            Symbol,
            Parameter
        }
        #endregion
    }
}
