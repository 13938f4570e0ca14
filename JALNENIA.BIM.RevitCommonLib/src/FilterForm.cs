/*
 * Implements a Revit filter dialog that turns checked tree nodes into the Revit selection. The
 * constructor captures the current selection ids, and FilterForm_Load builds a tree from the given
 * nodes. Stat then regroups the captured elements by family name or by type, and shows a
 * representative element's parameters in lvParameter. Checking items, clicking cells or switching
 * mode calls SelectEle, which merges the elements of the checked nodes and writes them back to the
 * Revit selection, limited to the active view when the shrink toggle is on. btnRefresh and the OK
 * and Apply buttons regroup every document element of the first selected element's class and
 * category by type id before selecting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib.Commons;
using System.Drawing;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class FilterForm : RevitToolFormBase
    {
        /// <summary>
        /// Starts as ByClass and is reassigned by rdSymbol_CheckedChanged and by Stat; SelectEle
        /// and btnRefresh_Click test its underlying numeric value through GetHashCode instead of
        /// comparing named members.
        /// </summary>
        private FilterMode _filterMode = FilterMode.ByClass;

        /// <summary>
        /// Created in FilterForm_Load from groupBox2 and chkDoShow; SelectEle reads its Checked
        /// flag to decide whether the selection is intersected with the elements of the active
        /// view.
        /// </summary>
        private Toggle shrink;

        #region 成员变量

        /// <summary>
        /// Keeps the node tree for FilterForm_Load and for expand/collapse, and keeps the UI
        /// document for every later selection and lookup.
        /// </summary>
        public FilterForm(IList<Node> nodes, UIDocument uiDoc)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;

            _nodes = nodes;
            this.uiDoc = uiDoc;
            // A snapshot taken once, when the form is built; later selections made by SelectEle do
            // not update it, so Stat and btnRefresh_Click always regroup the original selection.
            _selIds = uiDoc.Selection.GetElementIds();
        }

        /// <summary>
        /// Elements resolved from _selIds, rebuilt from scratch by both Stat and btnRefresh_Click
        /// before any grouping.
        /// </summary>
        private List<Element> _selTotal;
        private UIDocument uiDoc;
        private ICollection<ElementId> _selIds;

        #endregion

        #region 私有方法

        #region 窗体事件处理

        private IList<Node> _nodes;
        /// <summary>
        /// Set to true only around the Invalidate calls in FilterForm_Load;
        /// tlvSelection_SelectedIndexChanged rebuilds the parameter list only while it is true.
        /// </summary>
        private bool needToAdjust;
        private TreeListViewItem preItem;
        private int r1;
        private int r2;

        /// <summary>
        /// Order matters here: the toggle must exist before anything can call SelectEle, and the
        /// tree is filled and expanded before Stat, which may append to it or rebuild it.
        /// </summary>
        private void FilterForm_Load(object sender, EventArgs e)
        {
            shrink = new Toggle(groupBox2, chkDoShow);
            lvParameter.DoubleBuffered(true);
            // Clicking any cell re-applies the current checked items to the Revit selection, even
            // when no check state changed.
            tlvSelection.SubItemClicked +=
                (obj, args) => { SelectElementEvent(null, new EventArgs()); };
            FillTreeListView(tlvSelection.Items, _nodes);
            tlvSelection.ExpandAll();
            // With an empty initial selection this only clears the parameter list; otherwise it
            // adds grouped nodes to the tree and fills lvParameter.
            Stat();

            needToAdjust = true;
            tlvSelection.Invalidate();
            needToAdjust = false;

            // Starting widths only; whenever lvParameter lays out, FilterFormForm_Layout
            // recomputes these two columns through AdjustLVWidth.
            columnHeader1.Width = 150;
            columnHeader2.Width = 423;

            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.TransparentColor = Color.White;
            // Hide is added first and Visible second, so they take indices 0 and 1 in the image
            // list.
            imageList1.Images.Add(Resources.Hide);
            imageList1.Images.Add(Resources.Visible);

            btnRefresh.BackgroundImage = Resources.Refresh;

            lvParameter.Alignment = ListViewAlignment.Default;
            lvParameter.LabelEdit = true;
            lvParameter.AllowColumnReorder = true;
            lvParameter.CheckBoxes = false;
            lvParameter.FullRowSelect = true;
            lvParameter.GridLines = false;
            lvParameter.Layout += FilterFormForm_Layout;
            lvParameter.HideSelection = false;

            // Returns at once when no tree item is selected, leaving the parameter list as Stat
            // filled it.
            InitialzeShrinkArea();

            needToAdjust = true;
            lvParameter.Invalidate();
            needToAdjust = false;
        }

        /// <summary>
        /// Recursive: every Node creates its own item, and its sub-nodes are added under that
        /// item's Items, so the item tree mirrors the node tree level for level.
        /// </summary>
        private void FillTreeListView(TreeListViewItemCollection items, IList<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                TreeListViewItem item = node.CreateItem();
                items.Add(item);
                if (node.HasSubNodes)
                {
                    FillTreeListView(item.Items, node.SubNodes);
                }
            }
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // Searches by name or tag with partial matching; if no item matches, the button does
            // nothing, otherwise it flips that single item's check state.
            TreeListViewItem item = tlvSelection.FindNode(FindType.NameOrTag | FindType.IncludePartial, "全部类别");
            if (item != null)
            {
                item.Checked = !item.Checked;
            }
        }

        private void btnAllNot_Click(object sender, EventArgs e)
        {
            tlvSelection.UnCheckAll();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            // Walks _nodes, the nodes passed to the constructor, so groups added later by Stat or
            // btnRefresh_Click are not expanded or collapsed.
            ExpandOrCollapseAll(_nodes, true);
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            ExpandOrCollapseAll(_nodes, false);
        }

        /// <summary>
        /// Items whose Tag is not a Node are ignored; for a Node, the new check state is pushed to
        /// its item and to all descendant items before the selection is rebuilt.
        /// </summary>
        private void tlvSelection_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            Node node = (e.Item as TreeListViewItem).Tag as Node;
            if (node != null)
            {
                CheckOrUncheckAll(node, e.Item.Checked);
                SelectEle();
            }
        }

        #endregion

        /// <summary>
        /// The refresh regroups the tree only when there was an initial selection; the selection is
        /// then applied only if the tree is enabled, and the form closes either way.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            btnRefresh_Click(null, null);
            if (tlvSelection.Enabled == true)
                SelectEle();
            Close();
        }

        private void btnCancl_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Same steps as OK, but the form stays open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            btnRefresh_Click(null, null);
            if (tlvSelection.Enabled == true)
                SelectEle();
        }

        #endregion

        #region 方法

        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, so any change of this radio button
        /// sets ByClass and reselects.
        /// </summary>
        private void rdSymbol_CheckedChanged(object sender, EventArgs e)
        {
            _filterMode = FilterMode.ByClass;
            SelectEle();
        }

        /// <summary>
        /// Only acts while FilterForm_Load has needToAdjust set; at other times selection changes
        /// leave the parameter list alone.
        /// </summary>
        private void tlvSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needToAdjust)
            {
                InitialzeShrinkArea();
            }
        }

        /// <summary>
        /// Expanding or collapsing refreshes the parameter list for whichever item is currently
        /// selected.
        /// </summary>
        private void tlvSelection_AfterExpand(object sender, TreeListViewEventArgs e)
        {
            InitialzeShrinkArea();
        }

        private void tlvSelection_AfterCollapse(object sender, TreeListViewEventArgs e)
        {
            InitialzeShrinkArea();
        }

        /// <summary>
        /// Only checked nodes of type Category, Symbol or Family contribute elements, and checked
        /// nodes of other types are ignored. Element lists from several nodes are merged, and Distinct drops
        /// repeated element references.
        /// </summary>
        private void SelectEle()
        {
            // Does nothing without a UI document; otherwise the Revit selection is always cleared
            // first, so a result with no elements leaves nothing selected.
            if (uiDoc != null)
            {
                // Aggregate runs at once and appends every qualifying node's list into one seed
                // list; only the trailing Distinct is deferred and runs again on each enumeration
                // of selEles.
                IEnumerable<Element> selEles = tlvSelection.CheckedItems
                    .Where((item) => (item.Tag as Node).Type == Node.NodeType.Category
                        || (item.Tag as Node).Type == Node.NodeType.Symbol
                        || (item.Tag as Node).Type == Node.NodeType.Family)
                    .Select((item) => (item.Tag as Node).Elements)
                    .Aggregate(new List<Element>(),
                        (total, elements) =>
                        {
                            total.AddRange(elements);
                            return total;
                        })
                    .Distinct();
                uiDoc.Selection.SetElementIds(new List<ElementId>());
                if (shrink.Checked)
                {
                    IList<ElementId> selIds;
                    // In the mode whose value is 0, or with no candidates, every non-type element
                    // in the view is collected before intersecting. Otherwise the collector is
                    // pre-filtered to the candidate ids.
                    if (_filterMode.GetHashCode() == 0 || !selEles.Any())
                    {
                        List<Element> _trueSelTotal =
                            new FilteredElementCollector(uiDoc.Document, uiDoc.ActiveView.Id)
                                .WhereElementIsNotElementType()
                                .ToElements().ToList();
                        // Keeps view ids that are also candidates; for example, view ids 1, 2, 3
                        // and candidates 2, 4 give the single id 2.
                        selIds =
                            (from e in _trueSelTotal select e.Id).Intersect(from e in selEles select e.Id)
                                .ToList();
                    }
                    else
                    {
                        List<Element> _trueSelTotal =
                            new FilteredElementCollector(uiDoc.Document, uiDoc.ActiveView.Id)
                                .WherePasses(new ElementIdSetFilter(selEles.Distinct().Select((ele) => ele.Id).ToList()))
                                .ToElements().ToList();
                        selIds =
                            (from e in _trueSelTotal select e.Id).Intersect(from e in selEles select e.Id)
                                .ToList();
                    }
                    // The selection holds only candidates found in the active view; ShowElements
                    // runs only when at least one remains, otherwise a beep and a message box
                    // report that nothing was found in the current view.
                    uiDoc.Selection.SetElementIds(selIds);
                    if (selIds.Count != 0)
                    {
                        uiDoc.ShowElements(selIds);
                    }
                    else
                    {
                        SystemSounds.Beep.Play();
                        MessageBox.Show("当前视图中找不到指定条件对象", "T20-滤镜");
                    }
                }
                else
                {
                    // Without the toggle, every candidate is selected whether or not it appears in
                    // the active view, and the same ids are then shown.
                    uiDoc.Selection.SetElementIds(selEles.Distinct().Select((ele) => ele.Id).ToList());
                    if (uiDoc.Selection.GetElementIds().Count != 0)
                    {
                        uiDoc.ShowElements(selEles.Distinct().Select((ele) => ele.Id).ToList());
                    }
                    else
                    {
                        SystemSounds.Beep.Play();
                        MessageBox.Show("当前视图中找不到指定条件对象", "T20-滤镜");
                    }
                }
            }
        }

        /// <summary>
        /// Together with the single-node overload this forms a mutual recursion covering every node
        /// below the given ones.
        /// </summary>
        private void CheckOrUncheckAll(IList<Node> nodes, bool value)
        {
            foreach (Node node in nodes)
            {
                CheckOrUncheckAll(node, value);
            }
        }

        private void CheckOrUncheckAll(Node node, bool value)
        {
            // Sets the check state on the node's Owner item, so the node and its tree item must
            // stay linked.
            node.Owner.Checked = value;
            if (node.HasSubNodes)
            {
                CheckOrUncheckAll(node.SubNodes, value);
            }
        }

        /// <summary>
        /// Only nodes that have sub-nodes are expanded or collapsed; leaves are left as they are,
        /// but the walk still descends through every branch.
        /// </summary>
        private void ExpandOrCollapseAll(IList<Node> nodes, bool value)
        {
            IEnumerator<Node> subNodesEort = nodes.GetEnumerator();
            while (subNodesEort.MoveNext())
            {
                Node node = subNodesEort.Current;
                if (node.HasSubNodes)
                {
                    node.Owner.Expanded = value;
                    ExpandOrCollapseAll(node.SubNodes, value);
                }
            }
        }

        /// <summary>
        /// Walks from the selected node up its parents, collecting parameters without repeats and
        /// the element list of the current level. For example, a leaf with parameters but no
        /// elements, under a parent with elements, stops at the parent: the leaf's and parent's
        /// parameters are listed against the parent's first element. Any exception leaves the list
        /// as it was.
        /// </summary>
        private void InitialzeShrinkArea()
        {
            try
            {
                if (tlvSelection.SelectedItem == null)
                {
                    return;
                }

                TreeListViewItem item = tlvSelection.SelectedItem;
                if (item != null)
                {
                    Node node = item.Tag as Node;
                    if (node != null)
                    {
                        IList<Parameter> paras = new List<Parameter>();
                        IList<Element> eles = new List<Element>();

                        while (true)
                        {
                            if (node.Parameters != null && node.Parameters.Count != 0)
                            {
                                foreach (var para in node.Parameters)
                                {
                                    // A new comparer is created for each check, and the search is
                                    // linear, so matching by parameter Id costs one pass over
                                    // paras for every candidate.
                                    if (paras.Contains(para, new ParaComparer()) == false)
                                    {
                                        paras.Add(para);
                                    }
                                }
                            }
                            if (node.Elements != null && node.Elements.Count != 0)
                            {
                                // Each level that has elements replaces the previous list, so the
                                // highest level reached before the loop stops provides the
                                // element.
                                eles = node.Elements;
                            }

                            if (paras.Count != 0 && eles.Count != 0)
                            {
                                break;
                            }

                            if (node.Parent != null)
                            {
                                node = node.Parent;
                            }
                            else
                            {
                                break;
                            }
                        }

                        FillListView(eles.FirstOrDefault(), paras);
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Treats parameters as equal when their Ids match; a null on either side, even on both,
        /// counts as unequal, and the hash is the Id's integer value, so equal non-null parameters
        /// hash alike.
        /// </summary>
        private class ParaComparer : IEqualityComparer<Parameter>
        {
            public bool Equals(Parameter x, Parameter y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                return x.Id == y.Id;
            }

            public int GetHashCode(Parameter obj)
            {
                return obj.Id.IntegerValue;
            }
        }

        /// <summary>
        /// Always clears the list first, so a null element or parameter list leaves it empty, as
        /// Stat relies on for an empty selection. The first row shows the element's id and name and
        /// keeps its runtime type name in Tag, followed by a blank separator row.
        /// </summary>
        private void FillListView(Element ele, IList<Parameter> paras)
        {
            lvParameter.Items.Clear();
            if (ele != null && paras != null)
            {
                ListViewItem topIem = new ListViewItem(new string[4] { "ID", ele.Id.IntegerValue.ToString(), "类型/族", ele.Name });
                topIem.Tag = ele.GetType().ToString();
                lvParameter.Items.Add(topIem);
                lvParameter.Items.Add("");
                foreach (var para in paras)
                {
                    try
                    {
                        ListViewItem item;
                        // When the element has no parameter with this definition, the row is
                        // grayed with an empty second column; otherwise the second column shows
                        // the element's own value, and read-only parameters are tinted Tomato.
                        if (ele.get_Parameter(para.Definition) == null)
                        {
                            item = new ListViewItem(new string[] { GetParaString(para), "", para.IsShared.ToString(), para.StorageType.ToString() });
                            {
                                item.SubItems[0].ForeColor = Color.Gray;
                                item.SubItems[1].ForeColor = Color.Gray;
                                item.SubItems[2].ForeColor = Color.Gray;
                                item.SubItems[3].ForeColor = Color.Gray;
                            }
                        }
                        else
                        {
                            item = new ListViewItem(new string[] { GetParaString(para), GetParaString(ele.get_Parameter(para.Definition)), para.IsShared.ToString(), para.StorageType.ToString() });
                            if (ele.get_Parameter(para.Definition).IsReadOnly)
                            {
                                item.BackColor = Color.Tomato;
                            }
                        }
                        lvParameter.Items.Add(item);
                    }
                    catch (Exception e)
                    {
                    }
                }

            }
        }

        /// <summary>
        /// 调整树视图宽度
        /// </summary>
        /// <param name="s">小区域所占比例</param>
        /// <param name="l">大区域所占比例</param>
        private void AdjustTLVWidth(int s, int l)
        {
            // Integer division splits the tree width by ratio; for example, a width of 400 with s
            // = 1 and l = 3 gives 100 and 300.
            columnHeader1.Width = tlvSelection.Width * s / (s + l);
            columnHeader2.Width = tlvSelection.Width * l / (s + l);
        }

        /// <summary>
        /// 调整列表视图宽度
        /// </summary>
        /// <param name="s">小区域所占比例</param>
        /// <param name="l">大区域所占比例</param>
        private void AdjustLVWidth(int s, int l)
        {
            // The last two columns are fixed at 60 and 45 and the remainder is split by ratio; a
            // width of 505 leaves 400, split 1:3 into 100 and 300. The ratios must not add up to
            // zero.
            columnHeader3.Width = 60;
            columnHeader4.Width = 45;
            columnHeader1.Width = (lvParameter.Width - columnHeader3.Width - columnHeader4.Width) * s / (s + l);
            columnHeader2.Width = (lvParameter.Width - columnHeader3.Width - columnHeader4.Width) * l / (s + l);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // With no initial selection this falls back to Stat, which clears the parameter list.
            if (_selIds.Count != 0)
            {

                try
                {
                    _selTotal = new List<Element>();
                    foreach (ElementId id in _selIds)
                    {
                        _selTotal.Add(uiDoc.Document.GetElement(id));
                    }
                }
                catch (Exception ex)
                {
                    // If resolving any id throws, the stored ids are emptied, so every later
                    // refresh takes the Stat branch.
                    _selIds = new List<ElementId>();
                    return;
                }

                // Runs for every mode except the one whose underlying value is 1. The first
                // selected element fixes both the class collected across the document and the
                // category name used to filter it; elements are then grouped by type id, largest
                // group first.
                if (_filterMode.GetHashCode() != 1)
                {
                    var selEles = _selTotal;
                    Category cate = selEles[0].Category;
                    var allEles = uiDoc.Document.AllClassElements(selEles.FirstOrDefault()).ToList();
                    allEles = (from i in allEles
                               where i.Category.Name == cate.Name
                               select i).ToList();
                    var groups = from i in allEles
                                 group i by GetGroupKey(i);
                    var item = from i in groups
                               orderby i.Count() descending
                               select i;
                    // ToDictionary requires every label (element name, key and count) to be unique.
                    var typeDict = (from i in item
                                    let ge = uiDoc.Document.GetElement(i.Key)
                                    select new
                                    {
                                        // Labels read "name [typeId] (count)"; an id that resolves
                                        // to no element gives an empty name, and ToDictionary
                                        // throws if two labels are equal.
                                        key = (ge != null ? ge.Name : "") + " [" + i.Key + "] (" + i.Count() + ")",
                                        value = i.ToList()
                                    }).ToDictionary(x => x.key, x => x.value);
                    tlvSelection.Items.Clear();
                    List<Node> nodes = new List<Node>();
                    foreach (var kvp in typeDict)
                    {
                        Node node = new Node(kvp.Key, kvp.Value.Count, 3, Node.NodeType.Symbol, kvp.Value);
                        // Appends the group's first element again; SelectEle's Distinct drops any
                        // repeated reference this creates.
                        node.Elements.Add(kvp.Value.FirstOrDefault());
                        nodes.Add(node);
                    }
                    FillTreeListView(tlvSelection.Items, nodes);
                    // Checks the first and largest group once the tree is rebuilt.
                    tlvSelection.Items[0].Checked = true;
                }
            }
            else
            {
                Stat();
            }
        }

        /// <summary>
        /// Integers are printed raw and doubles through AsValueString; element ids show as "id:
        /// name" when they resolve and as the bare integer otherwise. A string parameter returns
        /// whatever AsString gives, and other storage types get the fixed unknown-type text.
        /// </summary>
        private string GetParaString(Parameter para)
        {
            string ret = "未知参数类型";

            switch (para.StorageType)
            {
                case StorageType.Integer:
                    ret = para.AsInteger().ToString();
                    break;

                case StorageType.Double:
                    ret = para.AsValueString();
                    break;

                case StorageType.ElementId:
                    Element ele = uiDoc.Document.GetElement((para.AsElementId()));
                    if (ele != null)
                    {
                        ret = ele.Id.IntegerValue + ": " + ele.Name;
                    }
                    else
                    {
                        ret = para.AsElementId().IntegerValue + "";
                    }
                    break;

                case StorageType.String:
                    ret = para.AsString();
                    break;

                default:
                    ret = "未知参数类型";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Row形式的项目状态统计
        /// </summary>
        private void Stat()
        {
            // Rebuilds _selTotal from the captured ids; if any lookup throws, the ids are emptied
            // and nothing else runs.
            if (_selIds.Count != 0)
            {

                try
                {
                    _selTotal = new List<Element>();
                    foreach (ElementId id in _selIds)
                    {
                        _selTotal.Add(uiDoc.Document.GetElement(id));
                    }
                }
                catch (Exception ex)
                {
                    _selIds = new List<ElementId>();
                    return;
                }

                // The radio buttons are read in this order, so if both are checked, rdSymbol's
                // ByClass wins.
                if (rdParameter.Checked == true)
                {
                    _filterMode = FilterMode.ByName;
                }

                if (rdSymbol.Checked == true)
                {
                    _filterMode = FilterMode.ByClass;
                }

                if (_filterMode == FilterMode.ByName)
                {
                    #region 族：族及族名匹配

                    string txt = "族";

                    //根据FamilyName分组,不考虑类型
                    var items = from i in _selTotal
                                let etype = (i as FamilyInstance != null) ? uiDoc.Document.GetElement(i.GetTypeId()) as ElementType : null
                                let ele = (i as FamilyInstance == null) ? i : (etype is FamilySymbol) ? ((FamilySymbol)etype).Family : fetchSootFam(etype)
                                group i by ele.Name;

                    var nodes = from item in items
                                orderby item.Count() descending
                                select new Node(txt + ": " + item.Key + " (" + item.Count() + ")", item.Count(), 3, Node.NodeType.Family, item.ToList());
                    // These nodes are appended after the tree's existing items; this branch does
                    // not clear the tree.
                    FillTreeListView(tlvSelection.Items, nodes.ToList<Node>());

                    #endregion
                }
                else
                {
                    #region 类型：族及族名匹配，类型匹配 ！这里只能识别【族】，构件【类型】请移步到 SDK搜索功能

                    string txt = "类型";

                    //根据FamilyName组合Symbol分组
                    var items = from i in _selTotal
                                let etype = (i as FamilyInstance != null) ? uiDoc.Document.GetElement(i.GetTypeId()) : null
                                let ele = (i as FamilyInstance == null) ? i : (etype is FamilySymbol) ? ((FamilySymbol)etype).Family : fetchSootFam(etype as ElementType)
                                group i by ele.Name + ": " + ele.GetTypeId().IntegerValue;
                    var nodes = from item in items
                                orderby item.Count() descending
                                select new Node(txt + ": " + item.Key + " (" + item.Count() + ")", item.Count(), 3, Node.NodeType.Symbol, item.ToList());

                    FillTreeListView(tlvSelection.Items, nodes.ToList<Node>());

                    #endregion
                }

                // In the by-type mode the action clears the tree before refilling it with groups
                // from GetGroupType, largest first, and checks the first one.
                WaitForm waitForm = new WaitForm("被选集合属性统计\n- 请稍后 -", (a) =>
                {
                    var groups = from i in _selTotal
                                 group i by GetGroupType(i);
                    var item = from i in groups
                               orderby i.Count() descending
                               select i;
                    var typeDict = (from i in item
                                    let ge = uiDoc.Document.GetElement(i.Key.Id)
                                    select new
                                    {
                                        key = (ge != null ? ge.Name : "") + " [" + i.Key.Id + "] (" + i.Count() + ")",
                                        value = i.ToList()
                                    }).ToDictionary(x => x.key, x => x.value);

                    tlvSelection.Items.Clear();
                    List<Node> nodes = new List<Node>();
                    foreach (var kvp in typeDict)
                    {
                        Node node = new Node(kvp.Key, kvp.Value.Count, 3, Node.NodeType.Symbol, kvp.Value);
                        node.Elements.Add(kvp.Value.FirstOrDefault());
                        nodes.Add(node);
                    }

                    FillTreeListView(tlvSelection.Items, nodes);
                    tlvSelection.Items[0].Checked = true;
                });
                // The wait form is shown only outside ByName, so its rebuild by element type
                // replaces the groups just added in that mode.
                if (_filterMode != FilterMode.ByName)
                    waitForm.ShowDialog();

                #region 另外查找选中对象中的实例参数

                // One element shows its own parameters. Otherwise elements are grouped by the text
                // of their family-and-type parameter, largest group first, and the first id of
                // each group represents it.
                if (_selTotal.Count == 1)
                {

                    Element fin = _selTotal[0];
                    FillListView(fin, fin.Parameters.AsIList<Parameter>());

                }
                else
                {
                    List<Element> paraGrps;
                    int rno;

                    var iens = from ie in _selTotal
                               let es = ie.LookupParameter("族名与类型").AsString()
                               group ie.Id.IntegerValue by es into ggb
                               orderby ggb.Count() descending
                               select ggb.First();
                    rno = iens.First();
                    paraGrps = iens.Select(gg => uiDoc.Document.GetElement(new ElementId(gg))).ToList();
                    // The element and the parameter source are the same representative of the
                    // largest group, so the list shows that element against its own parameters.
                    FillListView(uiDoc.Document.GetElement(new ElementId(rno)), paraGrps.FirstOrDefault().Parameters.AsIList<Parameter>());
                }

                #endregion
            }
            else
            {
                // An empty captured selection clears the parameter list and leaves an empty
                // element set.
                FillListView(null, null);
                _selTotal = new List<Element>();
            }
        }

        /// <summary>
        /// Concatenates the lists in order, keeping duplicates.
        /// </summary>
        private List<Element> GetGroupedEles(IEnumerable<IList<Element>> group)
        {
            List<Element> rets = new List<Element>();
            foreach (var item in group)
            {
                rets.AddRange(item);
            }

            return rets;
        }


        /// <summary>
        /// 点击树表单元格时按勾选项重新选择图元。
        /// </summary>
        private void SelectElementEvent(object sender, EventArgs e)
        {
            SelectEle();
        }

        /// <summary>
        /// 参数列表布局变化时按1:3分配两列宽度。
        /// </summary>
        private void FilterFormForm_Layout(object sender, LayoutEventArgs e)
        {
            AdjustLVWidth(1, 3);
        }

        /// <summary>
        /// 刷新时的分组键：图元的类型Id。
        /// </summary>
        private ElementId GetGroupKey(Element ele)
        {
            // Elements without a type return InvalidElementId, so they all fall into one group
            // whose label has an empty name.
            return ele.GetTypeId();
        }

        /// <summary>
        /// 统计时的分组：图元的类型，没有类型的图元自成一组。
        /// </summary>
        private Element GetGroupType(Element ele)
        {
            // An element whose type id resolves to nothing becomes its own group key.
            return uiDoc.Document.GetElement(ele.GetTypeId()) ?? ele;
        }

        /// <summary>
        /// 非族类型（系统族类型）所属的族：以类型本身代表。
        /// </summary>
        private Element fetchSootFam(ElementType etype)
        {
            return etype;
        }

        #endregion

        private IContainer components;
        private Button btnAll;
        private Button btnAllNot;
        private Button btnExpand;
        private Button btnCollapse;
        private Button btnSure;
        private Button btnApply;
        private Button btnCancl;
        private Label lbSel;
        private Label lbSelTotal;
        /// <summary>
        /// Tree of category, family and type nodes; each item's Tag holds its Node.
        /// </summary>
        private TreeListView tlvSelection;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private CheckBox chkDoShow;
        private ImageList imageList1;
        private GroupBox groupBox2;
        private RadioButton rdParameter;
        private RadioButton rdSymbol;
        private Button btnRefresh;
        /// <summary>
        /// Shows the representative element's parameters, one row per parameter, below an id row
        /// and a blank row.
        /// </summary>
        private ListView lvParameter;
        private ColumnHeader columnHeader4;
    }
}
