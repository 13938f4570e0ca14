using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using JALNENIA.BIM.RevitCommonLib.Getter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class ModelExplorerForm : RevitToolFormBase
    {
        #region Frame work members

        /// <summary>
        /// Filled by the document-change handler and consumed and cleared by the Activated handler.
        /// The tree is only rebuilt once the window regains focus.
        /// </summary>
        private System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> added;
        private System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> deleted;

        /// <summary>
        /// Set after every document change, even when the handler throws. It is cleared only after
        /// the Activated handler has rebuilt the level tree.
        /// </summary>
        private bool _updated = false;

        private bool _taskIsFinished;

        /// <summary>
        /// Ids already seen by the form; Add returning true is how a new id is recognised. This
        /// class never assigns it, so it has to be set before the first document change arrives.
        /// </summary>
        public HashSet<ElementId> AllElement { get; set; }

        #endregion

        #region Members
        /// <summary>
        /// Components
        /// </summary>
        private IContainer components = null;

        private TabControl tabExplorer;
        private TabPage tabLevel;
        private TabPage tabCatagory;
        private TreeView treeLevel;
        private TreeView treeCatagory;

        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument _uidoc;

        /// <summary>
        /// 当前文档
        /// </summary>
        private Document _doc;

        /// <summary>
        /// 当前视图的UniqueId
        /// </summary>
        private string m_viewUniqueId;

        /// <summary>
        /// 视图对象
        /// </summary>
        private Autodesk.Revit.DB.View _view;

        /// <summary>
        /// 所有要显示的图元
        /// </summary>
        private IList<Element> _elesToGroup;

        /// <summary>
        /// 存储图元Id
        /// </summary>
        private HashSet<ElementId> _idSet;

        /// <summary>
        /// 当前选中节点
        /// </summary>
        private TreeNode _CurSelNode;

        /// <summary>
        /// 当前改变状态的节点
        /// </summary>
        private TreeNode _CurChkNode;
        #endregion

        #region Property
        /// <summary>
        /// 所有可见图元
        /// </summary>
        private IList<Element> ElesToGroup
        {
            get
            {
                // Each read rebuilds both _idSet and _elesToGroup from the document. The leaf
                // grouping in FillTreeDatas reads _elesToGroup, so it sees the list from the most
                // recent read.
                if (_view == null)
                {
                    _view = IxreZoSelection.GetActiveView(_uidoc);
                }
                // Keeps only elements owned by the current view that have a category.
                LzDelegatePass pass = new LzDelegatePass(
                    ele => _doc.GetElement(ele.OwnerViewId) == _view && ele.Category != null);
                _idSet = BuildSet(pass);

                // 获取视图内所有可见图元
                _elesToGroup = new FilteredElementCollector(_doc, _idSet).WhereElementIsNotElementType().ToList();
                return _elesToGroup;
            }
        }
        #endregion

        #region constructor
        public ModelExplorerForm(UIDocument uidoc, Autodesk.Revit.DB.View view)
        {
            InitializeComponent();
            _uidoc = uidoc;
            _doc = uidoc.Document;
            // Only the UniqueId is kept. The view object is looked up again on load and on each
            // change, so the form follows the same view after edits.
            m_viewUniqueId = view.UniqueId;          
            this._modelessEvent = new RevitModalLessEvent(uidoc);
            this._modelessEvent.AddCommandHandler(0, uiapp => InTransaction("切换显示", ChangeElementStatus, uiapp));
            // Both subscriptions are removed in FormClosed. Without that, Revit would keep calling
            // into a closed form.
            IxreZoApp.UIApp.ViewActivated += Application_ViewActivated;
            _uidoc.Document.Application.DocumentChanged += Application_DocumentChanged;
        }

        private void InitializeComponent()
        {
            this.tabExplorer = new System.Windows.Forms.TabControl();
            this.tabLevel = new System.Windows.Forms.TabPage();
            this.treeLevel = new System.Windows.Forms.TreeView();
            this.tabCatagory = new System.Windows.Forms.TabPage();
            this.treeCatagory = new System.Windows.Forms.TreeView();
            this.tabExplorer.SuspendLayout();
            this.tabLevel.SuspendLayout();
            this.tabCatagory.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabExplorer
            // 
            this.tabExplorer.Controls.Add(this.tabLevel);
            this.tabExplorer.Controls.Add(this.tabCatagory);
            this.tabExplorer.Location = new System.Drawing.Point(0, 34);
            this.tabExplorer.Name = "tabExplorer";
            this.tabExplorer.SelectedIndex = 0;
            this.tabExplorer.Size = new System.Drawing.Size(374, 504);
            this.tabExplorer.TabIndex = 1;
            this.tabExplorer.SelectedIndexChanged += new System.EventHandler(this.tabExplorer_SelectedIndexChanged);
            //
            // tabLevel
            // 
            this.tabLevel.Controls.Add(this.treeLevel);
            this.tabLevel.Location = new System.Drawing.Point(4, 22);
            this.tabLevel.Name = "tabLevel";
            this.tabLevel.Padding = new System.Windows.Forms.Padding(3);
            this.tabLevel.Size = new System.Drawing.Size(366, 478);
            this.tabLevel.TabIndex = 1;
            this.tabLevel.Text = "按标高";
            this.tabLevel.UseVisualStyleBackColor = true;
            // 
            // treeLevel
            // 
            this.treeLevel.CheckBoxes = true;
            this.treeLevel.Dock = DockStyle.Fill;
            this.treeLevel.Location = new System.Drawing.Point(3, 3);
            this.treeLevel.Name = "treeLevel";
            this.treeLevel.Size = new System.Drawing.Size(360, 472);
            this.treeLevel.TabIndex = 0;
            // 
            // tabCatagory
            // 
            this.tabCatagory.Controls.Add(this.treeCatagory);
            this.tabCatagory.Location = new System.Drawing.Point(4, 22);
            this.tabCatagory.Name = "tabCatagory";
            this.tabCatagory.Padding = new System.Windows.Forms.Padding(3);
            this.tabCatagory.Size = new System.Drawing.Size(366, 478);
            this.tabCatagory.TabIndex = 0;
            this.tabCatagory.Text = "按类别";
            this.tabCatagory.UseVisualStyleBackColor = true;
            // 
            // treeCatagory
            // 
            this.treeCatagory.CheckBoxes = true;
            this.treeCatagory.Dock = DockStyle.Fill;
            this.treeCatagory.Location = new System.Drawing.Point(3, 3);
            this.treeCatagory.Name = "treeCatagory";
            this.treeCatagory.Size = new System.Drawing.Size(360, 472);
            this.treeCatagory.TabIndex = 0;
            this.Size = new System.Drawing.Size(400, 600);     
            this.Controls.Add(this.tabExplorer);          
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mibera Revit 构件资源管理";
            this.ResizeRedraw = true;
            Load += new EventHandler(ModelExplorerForm_Load);
            this.FormClosed += this.ModelExplorerForm_FormClosed;
            this.ResizeEnd += ModelExplorerForm_ResizeEnd;
            this.Activated += ModelExplorerForm_Activated;
            this.tabExplorer.ResumeLayout(false);
            this.tabLevel.ResumeLayout(false);
            this.tabCatagory.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        void Application_ViewActivated(object sender, ViewActivatedEventArgs e)
        {
            // Null views and failed activations are ignored, so the tree is not rebuilt on them.
            if (e.CurrentActiveView == null)
            {
                return;
            }
            if (e.Status != RevitAPIEventStatus.Succeeded)
            {
                return;
            }
            // 获取当前活动视图
            _view = e.CurrentActiveView;
            // 更新资源树
            ModelExplorerForm_Load(this, EventArgs.Empty);

        }

        /// <summary>
        /// 构件变化后更新管理器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            // Only records what changed; the tree is not touched here. Any exception is swallowed,
            // and _updated is still set afterwards.
            try
            {
                // 获取当前视图下的图元信息
                _view = _doc.GetElement(m_viewUniqueId) as Autodesk.Revit.DB.View;

                LzDelegatePass pass = new LzDelegatePass(
                        ele => _doc.GetElement(ele.OwnerViewId) == _view && ele.Category != null);

                _idSet = BuildSet(pass);//结果中包含视图内所有图元和图元类型
                // 获取所有修改、删除、新增的图元
                ICollection<ElementId> modified = e.GetModifiedElementIds();

                added = e.GetAddedElementIds().ToList();

                deleted = e.GetDeletedElementIds().ToList();

                // AddIfNewElement records the id in AllElement before testing the category. An
                // uncategorized id is therefore remembered and dropped, and it is never offered
                // again.
                added = added.FindAll(AddIfNewElement);


                // A deleted id is kept when the document still resolves it to a categorized
                // element, or when it was tracked. Tracked ids are removed from AllElement so that
                // they count as new if they reappear.
                deleted = deleted.FindAll(ableid =>
                    {
                        Element ele = _doc.GetElement(ableid);
                        if (ele != null && ele.Category != null)
                        { 
                            return  true;
                        }
                        if (AllElement.Contains(ableid))
                        {
                            AllElement.Remove(ableid);
                            return  true;
                        }
                        return false;
                    });
                
                // Modified ids join the added list only when AllElement has not seen them yet.
                // Edits to elements already in the tree add nothing.
                added.AddRange(modified.Where(ele=>AddIfNewElement(ele) ));
            }
            catch (Exception ex)
            {
            }

            // Set outside the try so that the next activation still refreshes after a failed
            // change handler.
            _updated = true;
        }
       
        #endregion

        #region Form Event + Button Event Functions        
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelExplorerForm_Load(object sender, EventArgs e)
        {
            // 获取当前视图的Element
            _view = _doc.GetElement(m_viewUniqueId) as Autodesk.Revit.DB.View;

            // 分类 Grouping
            Func<Element, string>[] category = new Func<Element, string>[]
            {
                ele => { 
                    // Elements without a category are named by their load type when they are
                    // point, area or line loads. Every other uncategorized element falls into
                    // "Unknown".
                    if(ele == null)
                    {
                        return "Unknown";
                    }
                    if(ele.Category == null)
                    {
                        if(ele is PointLoadBase)
                        {
                            return IxreZoTypeVis.PointLoad;
                        }
                        else if (ele is RegionLoadBase)
                        {
                            return IxreZoTypeVis.AreaLoad;
                        }
                        else if (ele is LineLoadBase)
                        {
                            return IxreZoTypeVis.LineLoad;
                        }
                        else
                        {
                            return "Unknown";
                        }                        
                    }
                    return ele.Category.Name; 
                }
            };

            //按标高分组
            Func<Element, string>[] workset = new Func<Element, string>[]
            {
                ele => IxreZoDBSearch.GetNameValue(_doc, ele),
                ele => IxreZoDBSearch.GetElement<Level>(_doc, ele.LevelId).Name
            };
            

            // 清空树，重新加载
            if (_CurSelNode != null && _CurSelNode.Nodes.Count > 0)
            {
                // Only the children of the last double-clicked node are cleared before the trees
                // are filled again.
                _CurSelNode.Nodes.Clear();
            }
            this.InitTreeViewEx(treeCatagory, _doc, category);
            this.InitTreeViewEx(treeLevel, _doc, workset);
        }

        /// <summary>
        /// 修改控件大小后更新树结构(为何修改控件大小无法重绘)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelExplorerForm_ResizeEnd(object sender, EventArgs e)
        {
            // Leaves a 5 px margin inside the tab page; for example, a 366x478 page gives a
            // 361x473 tree.
            this.treeCatagory.Size = new System.Drawing.Size(this.tabCatagory.Size.Width - 5,
                this.tabCatagory.Size.Height - 5);
            this.treeLevel.Size = new System.Drawing.Size(this.tabLevel.Size.Width - 5,
                this.tabLevel.Size.Height - 5);
            this.Refresh();
        }
        #endregion

        #region Functions: Export | Hide | Rename | Check Event Functions

        /// <summary>
        /// 初始化树视图
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="doc"></param>
        /// <param name="groupNames"></param>
        private void InitTreeViewEx(TreeView tree, Document doc, Func<Element, string>[] groupNames)
        {
            // Each image is keyed by its insertion index, from "0" to "11". Nodes refer to images
            // by index, so this order must not change. The icon paths are resolved against the
            // folder of this assembly.
            tree.ImageList = new ImageList();
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/lz.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/accessories.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/egment.ICO")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/element.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/family.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/subEquipment.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/form.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/head.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/workset.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/workset-2.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/subfamily.ico")));
            tree.ImageList.Images.Add(tree.ImageList.Images.Count.ToString(), new Icon(ResourcePath("Resources/wrong.ico")));
            // Each call appends a new "Elements" root under which the groups are built.
            FillTreeDatas(tree.Nodes.Add("Elements"), groupNames);
            tree.ExpandAll();
            //绑定事件
            tree.AfterCheck += this.AfterCheck_Handle;
            // The handlers are attached on every call to this method.
            tree.NodeMouseDoubleClick += this.DoubleClick_Handler;
        }

        /// <summary>
        /// 填充树
        /// </summary>
        /// <param name="node"></param>
        /// <param name="groupNames"></param>
        private void FillTreeDatas(TreeNode node, Func<Element, string>[] groupNames)
        {
            // 分级规则
            if (groupNames.Length > 0)
            {
                //构造SubGrouper
                ElementGrouper subGrouper = new ElementGrouper();
                // Groups a fresh read of ElesToGroup by category, then by the rules from the last
                // to the first, down to one node per element.
                subGrouper.Create(ElesToGroup, groupNames.Reverse().ToArray());

                // 遍历生成SubGrouper概要
                foreach (var subDataSet in subGrouper)
                {
                    // Root+SubNode
                    TreeNode subNode = node.Nodes.Add(subDataSet.Name);
                    // The grouping is stored on the node. The hide/show and position commands read
                    // Tag as either a grouping or a single element.
                    subNode.Tag = subDataSet;
                    subNode = FillTreeDatas(subNode, subDataSet, false);
                    subNode.ImageIndex = 0;
                    subNode.SelectedImageIndex = 0;
                    subNode.ForeColor = System.Drawing.Color.Black;
                }
            }
            else
            {
                // Leaf level: one group per element id, so each element gets its own node. It
                // reuses the list from the last ElesToGroup read.
                FillTreeDatas(node, _elesToGroup.GroupBy(ele => ele.Id.ToString()), true);
            }
        }

        /// <summary>
        /// CheckBox修改触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AfterCheck_Handle(object sender, TreeViewEventArgs e)
        {
            // 当前时间选中的CheckBox是否被选中
            bool bCheckd = e.Node.Checked;

            // Setting Checked in code raises AfterCheck again, so both cascades re-enter this
            // handler for every node they change.
            if (e.Node.Nodes.Count > 0)
            {
                // 选中所有子节点,递归，与MS Outlook选中行为相同
                this.ChangeChildChecked(e.Node, bCheckd);
            }
            else
            {
                // 选中子节点被选中影响父节点,子节点全部选中使父节点选中否则则取消选择
                this.ChangeParentChecked(e.Node, e.Node.Checked);
            }
        }

        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoubleClick_Handler(object sender, System.EventArgs e)
        {
            // The node that the hide/show and position commands act on.
            _CurSelNode = (sender as TreeView).SelectedNode;
            _modelessEvent.CallCommand(0);
        }

        #endregion

        #region RibbonButton Click Functions

        /// <summary>
        /// 切换构件显示与隐藏状态
        /// </summary>
        /// <param name="uiapp"></param>
        private void ChangeElementStatus(UIApplication uiapp)
        {
            // Does nothing unless a node with a Tag has been double-clicked.
            bool isSel = _CurSelNode != null && _CurSelNode.Tag != null;
            if (!isSel) return;
            IEnumerable<Element> eles = null;
            if (_CurSelNode.Tag is IGrouping<string, Element>)
            {
                var ele = _CurSelNode.Tag as IGrouping<string, Element>;
                eles = ele.ToList();
            }
            else if (_CurSelNode.Tag is Element)
            {
                eles = new Element[] { _CurSelNode.Tag as Element };
            }
            var ideleid = _doc.ActiveView.GetVisibleEleIds();
            // If any element of the group is visible, the whole group is hidden. The group is
            // unhidden only when none of it is visible. Both calls change the view, so a
            // transaction must be open.
            if (eles.Where(ele => ideleid.Contains(ele.Id)).Count() == 0)
            {
                {
                    _doc.ActiveView.UnhideElements(eles.Select(ele => ele.Id).ToIList());
                }
            }
            else
            {
                _doc.ActiveView.HideElements(eles.Select(ele => ele.Id).ToIList());
            }
        }

        /// <summary>
        /// 获取图元当前位置
        /// </summary>
        /// <param name="uiapp"></param>
        private void ShowElementPosition(UIApplication uiapp)
        {
            // Only group nodes are handled; a single-element node returns here.
            bool isSel = _CurSelNode != null && _CurSelNode.Tag != null;
            if (!isSel) return;
            if (!(_CurSelNode.Tag is IGrouping<string, Element>))
            {
                return;
            }
            var g = _CurSelNode.Tag as IGrouping<string, Element>;
            var ele = g.StepNext() as Element;
            // The pick is limited to elements that are visible in the active view.
            LzDelegatePass pass = new LzDelegatePass(
                e => _doc.ActiveView.GetVisibleEleIds().Contains(e.Id));
            Autodesk.Revit.DB.XYZ point;
            ElementId fitElem = IxreZoSelection.LzSelEleByPointOnElement(_uidoc, out point, pass);
            // The view zooms to the group's element only when the picked point lies inside the
            // picked element.
            if (LzGeoTransform.IsPointInElement(_uidoc, point, fitElem))
            {
                _uidoc.RefreshActiveView();
                _uidoc.ShowElements(ele.Id);
            }
        }

        #endregion

        #region Other Functions：改变父子节点情况

        /// <summary>
        /// 改变子节点状态
        /// </summary>
        /// <param name="CurNode">当前节点</param>
        /// <param name="bCheckd">是否选中</param>
        private void ChangeChildChecked(TreeNode CurNode, bool bCheckd)
        {
            // Depth-first: every descendant takes the same state, not just the direct children.
            foreach (TreeNode node in CurNode.Nodes)
            {
                node.Checked = bCheckd;
                if (node.Nodes.Count > 0)
                    this.ChangeChildChecked(node, bCheckd);
            }
            return;
        }

        /// <summary>
        /// 改变父节点状态
        /// </summary>
        /// <param name="CurNode">当前节点</param>
        /// <param name="bCheckd">是否选中</param>
        private void ChangeParentChecked(TreeNode CurNode, bool bCheckd)
        {
            // A parent is checked only when all of its children are checked. The result is then
            // carried up to the root. For example, with one of three siblings unchecked, the
            // parent and every ancestor become unchecked.
            if ((CurNode.Parent != null))
            {
                TreeNode node = CurNode.Parent;
                foreach (TreeNode tn in node.Nodes)
                {
                    // Stops scanning at the first unchecked sibling, because the result can no
                    // longer become true.
                    if (!bCheckd)
                        break;
                    bCheckd &= tn.Checked;
                }
                node.Checked = bCheckd;
                this.ChangeParentChecked(node, bCheckd);
            }
        }

        #endregion

        #region Other Forms Event Functions

        /// <summary>
        /// 切换标签时修改窗口大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabExplorer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shrinking by one pixel and restoring the size forces the newly shown tab to lay out
            // again. For example, 400x600 becomes 399x599 and then 400x600.
            int w = this.Size.Width;
            int h = this.Size.Height;
            this.Size = new Size(w - 1, h - 1);
            this.Size = new Size(w, h);
        }

        private RevitModalLessEvent _modelessEvent;
        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelExplorerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unsubscribing here stops Revit events from reaching the disposed form.
            _modelessEvent.modelMreCross.Close();
            IxreZoApp.UIApp.ViewActivated -= this.Application_ViewActivated;
            _uidoc.Document.Application.DocumentChanged -= this.Application_DocumentChanged;
        }

        /// <summary>
        /// 窗口激活事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelExplorerForm_Activated(object sender, System.EventArgs e)
        {
            try
            {
                // Deferred refresh: the tree is rebuilt only if a document change was recorded
                // since the last activation.
                if (_updated)
                {
              
                    // 获取新插入下的构件
                    if (added.Count > 0)
                    {
                        // 获取视图下所有的构件
                        IEnumerable<Element> eles = new LzDelegatePass(
                                        ele => added.Contains(ele.Id)).SelectFromDoc(_doc);
                        // 取得新增构件Category集合
                        HashSet<Category> cates = new HashSet<Category>(
                                        eles.Select(ele => ele.Category));

                        // Rebuilds the level grouping once for each distinct category among the
                        // added elements, then refills the nodes named after that category.
                        foreach (Category cate in cates)
                        {
                            // 重建构件树闭包
                            var g = new ElementGrouper();
                            // 重新组织资源树结构
                            g.Create(ElesToGroup,
                                             ele => IxreZoDBSearch.GetNameValue(_doc, ele),
                                             ele => IxreZoDBSearch.GetElement<Level>(_doc, ele.LevelId).Name);
                            // Find matches the node Name key and searches all levels, not just the
                            // roots.
                            var nds = this.treeLevel.Nodes.Find(cate.Name, true);
                            foreach (var node in nds)
                            {
                                node.Nodes.Clear();
                                FillTreeDatas(node, g);
                            }
                        }
                        // Cleared so that the next activation does not reprocess the same ids.
                        added.Clear();
                    }
                    else
                    {
                        var g = new ElementGrouper();
                        // 重新组织资源树结构
                        g.Create(ElesToGroup,
                                         ele => IxreZoDBSearch.GetNameValue(_doc, ele),
                                         ele => IxreZoDBSearch.GetElement<Level>(_doc, ele.LevelId).Name);
                        // With nothing added, the level nodes named after the active view's type
                        // are refilled instead.
                        var nds = this.treeLevel.Nodes.Find(_doc.GetElement(_doc.ActiveView.GetTypeId()).Name, true);
                        foreach (var node in nds)
                        {
                            node.Nodes.Clear();
                            FillTreeDatas(node, g);
                        }
                    }
                    // 删除被删除的图元
                    if (deleted.Count > 0)
                    {
                        foreach (ElementId ableid in deleted)
                        {
                            // Looks up nodes by the id's string form and removes every match.
                            var ableNodes = this.treeLevel.Nodes.Find(ableid.ToString(), true);
                            foreach (var node in ableNodes)
                            {
                                node.Remove();
                            }
                        }
                        deleted.Clear();
                    }
                    // Reset before the selection is restored, so a failure there does not cause
                    // the rebuild to run again.
                    _updated = false;

                    // 恢复选中节点
                    TreeNode checkedNode = this.treeLevel.SelectedNode ?? new TreeNode();

                    // Collapsing and then expanding resets the tree layout after the nodes were
                    // replaced.
                    this.treeLevel.CollapseAll();
                    this.treeLevel.ExpandAll();
                    // When nothing was selected, the fallback is a detached node whose IsSelected
                    // is false, so restoring the selection is skipped.
                    if (checkedNode != null && checkedNode.IsSelected)
                    {
                        checkedNode.ExpandAll();
                        checkedNode.EnsureVisible();
                        treeLevel.SelectedNode = checkedNode;
                    }
                }

            }
            catch (System.Exception ex)
            {
                // 显示异常
                string strMessage = ex.Message + "\n" + ex.StackTrace;
                // Errors are shown in a dialog instead of propagating out of the Activated event.
                LzDlgMsg msg = new LzDlgMsg("窗体异常报告", strMessage);
                msg.Show();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        
        #endregion
   
        private bool AddIfNewElement(ElementId eleid)
        {            
            // Add runs first and records the id even when the element turns out to be null or to
            // have no category. Reordering the two tests would change which ids are remembered.
            return AllElement.Add(eleid) && this.IsCategorizedElement( _doc.GetElement(eleid));       
        }
        private bool IsCategorizedElement(Element ele)
        {
            return ele != null && ele.Category != null;
        }
        private static string ResourcePath(string relative)
        {
            return System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(typeof(ModelExplorerForm).Assembly.Location), relative);
        }
    }
}
