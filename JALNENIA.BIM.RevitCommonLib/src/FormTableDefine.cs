using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using SourceGrid;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Cell = SourceGrid.Cells.Cell;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class FormTableDefine : System.Windows.Forms.Form
    {
        private ScheduleManage _scm;
        private List<Category> _catlist;
        private List<LZColumnDefine> _SystemInnerColumns;
        private string[] _TongjiNames;
        private string[] _DataTypeNames;
        private string[] _PointNumberNames;
        private string[] _HorizonAlignNames;
        private string[] _CalcTypeNames;
        private LZTableDefine _LZTableDefine;
        private string[] _SystemFieldTypes;
        /// <summary>
        /// Mirrors the column definitions of the grid rows and is rebuilt from them after each tree
        /// check.
        /// </summary>
        private List<LZColumnDefine> _selUsedColumnList = new List<LZColumnDefine>();
        private List<Category> _selCategoryList;
        /// <summary>
        /// Set by a click in the category list and cleared once the field tree has been rebuilt.
        /// </summary>
        bool _bSelcatChanged;
        private readonly ToolTip _tooltip;

        /// <summary>
        /// Revit 文档
        /// </summary>
        public Document RevitDoc { private get; set; }

        /// <summary>
        /// 标签的明细定义
        /// </summary>
        public LZTableDefine LZTableDefine
        {
            get { return _LZTableDefine; }
            set { _LZTableDefine = value; }
        }

        public FormTableDefine()
        {
            InitializeComponent();

            _tooltip = new ToolTip();
            _tooltip.SetToolTip(btnAdd, "添加");
            _tooltip.SetToolTip(btnDel, "删除");
            _tooltip.SetToolTip(btnUp, "上移");
            _tooltip.SetToolTip(btnDown, "下移");
        }

        /// <summary>
        /// RevitDoc and LZTableDefine must be set before the form is shown, because Init reads
        /// both.
        /// </summary>
        private void FormTableDefine_Load(object sender, EventArgs e)
        {
            // 初始化界面
            Init();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            // 初始化表格标签的类型
            _LZTableDefine.lzColDefineList.ForEach(col =>
            {
                // Stored Data columns are treated as instance columns from here on. This changes
                // the caller's definition even if the dialog is later cancelled.
                if (col.ColumnSourceType == EnumColumnSoureType.Data)
                {
                    col.ColumnSourceType = EnumColumnSoureType.Instance;
                }
                
                // 初始化手动数据列表
                if(col.JsonData != null && col.ManualDataList == null)
                {
                    col.ManualDataList = LitJsonUtility.GetData(col.JsonData);
                }
            });
            
            // 文档中可列表的类别和参数
            _scm = new ScheduleManage(RevitDoc);

            // 初始化类别列表
            InitCategoryTabPage();

            // 初始化实例和类型属性列表
            InitTreeViewOfInnerField();

            // 构建树形视图
            BuildAllUsefulFieldsTree();

            // 初始化前端表格定义
            InitSourceGridHead(lzSourceGridUseField);

            // 初始化Group和Sort
            InitGroupSort();

        }

        /// <summary>
        /// 初始化类别列表
        /// </summary>
        private void InitCategoryTabPage()
        {
            checkedListBoxCategory.Items.Clear();
            // Checked state is matched by name, so every category with a name in Catlist gets
            // checked.
            List<string> checkedCatlist = LZTableDefine.Catlist;
            _catlist = ScheduleManage.GetFilteredCategoryForSchedule(RevitDoc);
            var sortedCatList = _catlist.ToList();
            // Categories are listed by descending integer id, so -2000011 comes before -2001330.
            sortedCatList.Sort((cat1, cat2) => cat2.Id.IntegerValue.CompareTo(cat1.Id.IntegerValue));
            foreach (Category cat in sortedCatList)
            {
                checkedListBoxCategory.Items.Add(cat.Name);
                
                if (checkedCatlist != null && checkedCatlist.Any())
                {
                    if(checkedCatlist.Contains(cat.Name))
                    {
                        checkedListBoxCategory.SetItemChecked(
                            checkedListBoxCategory.Items.Count - 1, true);
                    }
                }
            }

            // 添加一个自定义类别
            if(LZTableDefine.SystemColumns.Any(b=>b == LZTableDefine.CustomCategory))
            {
                checkedListBoxCategory.Items.Add(LZTableDefine.CustomCategory);
                checkedListBoxCategory.SetItemChecked(
                            checkedListBoxCategory.Items.Count - 1, true);
            }

            // Index 0 is the field page, since the category page was added to the tab control
            // last.
            tabControlMain.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化每一个sourceGrid的表格抬头
        /// </summary>
        /// <param name="grid"></param>
        private void InitSourceGridHead(LZSourceGrid grid)
        {
            // Rows are cleared as well, so the grid starts empty on every Init. Count and List
            // tables show one header column fewer than TABLE_COLUMN_DEFINE_SELECT.
            grid.Columns.Clear();
            grid.Rows.Clear();
            foreach (string c in TableDefine.TABLE_COLUMN_DEFINE_SELECT)
                grid.Columns.Add(new Column(c));

            if(LZTableDefine.UseFieldType == UseFieldType.Count ||
                LZTableDefine.UseFieldType == UseFieldType.List)
                grid.Columns.RemoveAt(grid.Columns.Count - 1);
        }

        /// <summary>
        /// 初始化属性树形视图
        /// </summary>
        private void InitTreeViewOfInnerField()
        {
            // Only the list is copied. The column objects are shared with TableDefine.columnList,
            // so the alignment change below also reaches that shared list.
            _SystemInnerColumns = new List<LZColumnDefine>(TableDefine.columnList);

            _TongjiNames = new string[_SystemInnerColumns.Count];
            for(int i = 0; i < _SystemInnerColumns.Count; i++)
            {
                LZColumnDefine column = _SystemInnerColumns[i];

                // "left" is folded into "general" because the alignment choices built below leave
                // "left" out. A column still set to left would find no entry in
                // combo_Field_HorAlign, and FindString would return -1.
                if (column.ColumnHorAlign == EnumColumnHorAlign.left)
                    column.ColumnHorAlign = EnumColumnHorAlign.general;
                
                // _TongjiNames is parallel to _SystemInnerColumns by index.
                _TongjiNames[i] = column.ColumnTongji.ToString();
            }

            _DataTypeNames = Enum.GetNames(typeof(EnumColumnSoureType));
            _PointNumberNames = Enum.GetNames(typeof(EnumPointNumber));
            string[] horizonAlignNames = Enum.GetNames(typeof(EnumColumnHorAlign));
            // The filter compares the enum member name as text, so it only holds while the member
            // is literally named "left".
            _HorizonAlignNames = horizonAlignNames.Where(b => b != "left").ToArray();
            _CalcTypeNames = Enum.GetNames(typeof(EnumCalcType));

            combo_Field_HorAlign.Items.Clear();
            combo_Field_HorAlign.Items.AddRange(_HorizonAlignNames);
            comboBox_Field_PointNumber.Items.Clear();
            comboBox_Field_PointNumber.Items.AddRange(_PointNumberNames);

            // 添加类型属性列表
            var processFields = new List<LZColumnDefine>();
            processFields.AddRange(LZTableDefine.lzColDefineList.Where(b =>
                b.ColumnSourceType == EnumColumnSoureType.Type || b.ColumnSourceType == EnumColumnSoureType.Instance));
            // One entry per Type or Instance column in list order; duplicate SourceType values are
            // kept.
            _SystemFieldTypes = new string[processFields.Count];
            for (int i = 0; i < processFields.Count; i++)
            {
                LZColumnDefine lzCol = processFields[i];
                _SystemFieldTypes[i] = lzCol.SourceType.ToString();
            }
        }
        
        /// <summary>
        /// 构建属性的树形视图
        /// </summary>
        private void BuildAllUsefulFieldsTree()
        {
            // 构建树形节点
            treeViewAllField.Nodes.Clear();
            // The tree is rebuilt from _scm, and ActionPageFields then restores the check marks
            // from the current selection.
            treeViewAllField.Nodes.AddRange(ScheduleManage.BuildAllUsefulFieldsTreeNodeArray(_scm));

            ActionPageFields();
        }

        /// <summary>
        /// 对实例或类型属性进行操作
        /// </summary>
        private void ActionPageFields()
        {
            // 获取当前选择的类别
            GetSelCategoryList();

            // 设置当前选择的属性
            SetSelectedField();

            // 提示框
            _tooltip.SetToolTip(treeViewAllField, TableDefine.FieldTipsTitle);
        }

        /// <summary>
        /// 抽取选择的列表
        /// </summary>
        private void GetSelCategoryList()
        {
            // Categories are matched by name against the highlighted items, and each category is
            // added once even if several items share a name. The custom category has no Revit
            // category, so it is added as a null entry. Readers of _selCategoryList must allow for
            // null.
            _selCategoryList = new List<Category>();
            int iCount = this.checkedListBoxCategory.SelectedItems.Count;
            for (int i = 0; i < iCount; i++)
            {
                string sCatName = (string)this.checkedListBoxCategory.SelectedItems[i];
                List<Category> catlist = _scm.CategoryList
                    .Where(b => b.Name == sCatName).ToList();
                if (catlist.Any())
                {
                    catlist.ForEach(cat => {
                        if (!_selCategoryList.Contains(cat))
                            _selCategoryList.Add(cat);
                    });
                }
                else
                {
                    if (sCatName == LZTableDefine.CustomCategory)
                        _selCategoryList.Add(null);
                }
                    
            }
        }

        /// <summary>
        /// 设置树视图中被选择的属性
        /// </summary>
        private void SetSelectedField()
        {
            // Only the first top-level node whose text starts with "公用属性" is processed; the break
            // below ends the loop after it.
            foreach (TreeNode node in treeViewAllField.Nodes)
            {
                if (!node.Text.StartsWith("公用属性")) { continue; }

                // 从左边选择进来时，增加一项“实例属性”和一项“类型属性”
                List<LZColumnDefine> selectedPropertyList = 
                    _selUsedColumnList.Where(b => b.ColumnSourceType == EnumColumnSoureType.Type || b.ColumnSourceType == EnumColumnSoureType.Instance).ToList();

                foreach (TreeNode node2 in node.Nodes)
                {
                    node2.Checked = false;
                    foreach (LZColumnDefine lzCol in selectedPropertyList)
                    {
                        if (node2.Text == lzCol.SourceType)
                        {
                            node2.Checked = true;
                            break;
                        }
                    }
                }

                break;
            }

            // CheckedListBox 选择事件
            foreach (TreeNode node in treeViewAllField.Nodes)
            {
                if (node.Tag != null)   // 公用属性-实例属性或公用属性-类型属性
                {
                    // A node is checked when any selected, non-null category has a name equal to
                    // the node's tag text.
                    node.Checked = _selCategoryList.Any(ct => ct != null && node.Tag.ToString() == ct.Name);
                    foreach (TreeNode node2 in node.Nodes)
                    {
                        node2.Checked = false;
                        // Children are matched against Revit parameter ids only when exactly one
                        // category is selected. With several selected, they are matched by text
                        // against the used columns instead.
                        if (node.Checked && _selCategoryList.Count == 1)
                        {
                            Category selCat = _selCategoryList.First();
                            if (node2.Tag != null)
                            {
                                List<Parameter> catlist = IxreZoUtils.GetElementParametersById(
                                    RevitDoc, selCat.Id);
                                foreach (Parameter p in catlist)
                                {
                                    // A tag that is not an integer parses to 0, so it only matches
                                    // a parameter whose id is 0.
                                    int.TryParse(node2.Tag.ToString(), out int iGuid);
                                    if (p.Id.IntegerValue == iGuid)
                                        node2.Checked = true;
                                }
                            }
                            else
                            {
                                // In this branch the tag is null, so children without a tag are
                                // checked by comparing their text with SourceType.
                                if (node2.Tag == null)
                                {
                                    node2.Checked = false;
                                    foreach (LZColumnDefine lzCol in _selUsedColumnList)
                                    {
                                        if (node2.Text == lzCol.SourceType)
                                        {
                                            node2.Checked = true;
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            foreach (LZColumnDefine lzCol in _selUsedColumnList)
                            {
                                if (node2.Text == lzCol.SourceType)
                                {
                                    node2.Checked = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 对分组和排序的 UI 进行初始化
        /// </summary>
        private void InitGroupSort()
        {
            // 初始化分组和排序
            if(LZTableDefine.GroupColumns == null)
                LZTableDefine.GroupColumns = new List<LZColumnDefine>();
            
            // A "不分组" placeholder is put at index 0 while fewer than four group columns exist. Its
            // empty SourceType is what btnOK_Click uses to drop it again before storing.
            if(LZTableDefine.GroupColumns.Count < 4)
            {
                LZColumnDefine col = new LZColumnDefine();
                col.ColumnSourceType = EnumColumnSoureType.Data;
                col.SourceType = string.Empty;
                col.ColumnName = "不分组";
                LZTableDefine.GroupColumns.Insert(0, col);
            }
            
            // The "无" sort entry is created only when no sort list exists. btnOK_Click removes
            // entries whose Item1 is "无".
            if(LZTableDefine.SortList == null)
            {
                LZTableDefine.SortList = new List<SortAndGroup>();
                SortAndGroup col = new SortAndGroup();
                col.ColumnDefine.ColumnSourceType = EnumColumnSoureType.Data;
                col.ColumnDefine.SourceType = string.Empty;
                col.ColumnDefine.ColumnName = "无";
                col.Item1 = "无";
                LZTableDefine.SortList.Insert(0, col);
            }

            InitGroupCombox();
        }

        /// <summary>
        /// 初始化分组和过滤的组合框
        /// </summary>
        private void InitGroupCombox()
        {
            // Combo item k stands for grid row k - 1, because item 0 is the "不分组" entry. The group
            // handlers rely on this offset when they read lzSourceGridUseField.Rows[iSel - 1].
            List<string> selectAllField = lzSourceGridUseField.Rows.Select(
                row => row[0].DisplayText).ToList();

            foreach (System.Windows.Forms.ComboBox combo in new[] { combo_group1, combo_group2, combo_group3, combo_group4 })
            {
                combo.Items.Clear();
                combo.Items.Add("不分组");
                foreach (string s in selectAllField)
                {
                    combo.Items.Add(s);
                }
            }

            // Setting SelectedIndex raises combo_groupN_SelectedIndexChanged, which writes the
            // chosen row's tag back into LZTableDefine.GroupColumns. These assignments therefore
            // also update the definition.
            combo_group1.SelectedIndex = 0;
            combo_group2.SelectedIndex = 0;
            combo_group3.SelectedIndex = 0;
            combo_group4.SelectedIndex = 0;
            radio_group1_sortasc.Checked = true;
            radio_group2_sortasc.Checked = true;
            radio_group3_sortasc.Checked = true;
            radio_group4_sortasc.Checked = true;
            for (int i = 0; i < LZTableDefine.GroupColumns.Count; i++)
            {
                LZColumnDefine lzcol = LZTableDefine.GroupColumns[i];
                if (i == 0)
                {
                    // FindString is a case-insensitive prefix match. A stored name that is not
                    // found gives -1, which leaves the combo empty.
                    combo_group1.SelectedIndex = 
                        combo_group1.FindString(lzcol.ColumnName, 0);
                    radio_group1_sortasc.Checked = lzcol.IsAscendant;
                    radio_group1_sortdesc.Checked = !radio_group1_sortasc.Checked;
                    this.combo_group2.Enabled = combo_group1.SelectedIndex > 0;
                    panel_group1.Enabled = combo_group1.SelectedIndex > 0;
                }
                else if (i == 1)
                {
                    combo_group2.SelectedIndex = 
                        combo_group2.FindString(lzcol.ColumnName, 0);
                    radio_group2_sortasc.Checked = lzcol.IsAscendant;
                    radio_group2_sortdesc.Checked = !radio_group2_sortasc.Checked;
                    this.combo_group3.Enabled = combo_group2.SelectedIndex > 0;
                    panel_group2.Enabled = combo_group2.SelectedIndex > 0;
                }
                else if (i == 2)
                {
                    combo_group3.SelectedIndex = 
                        combo_group3.FindString(lzcol.ColumnName, 0);
                    radio_group3_sortasc.Checked = lzcol.IsAscendant;
                    radio_group3_sortdesc.Checked = !radio_group3_sortasc.Checked;
                    this.combo_group4.Enabled = combo_group3.SelectedIndex > 0;
                    panel_group3.Enabled = combo_group3.SelectedIndex > 0;
                }
                else if (i == 3)
                {
                    combo_group4.SelectedIndex = 
                        combo_group4.FindString(lzcol.ColumnName, 0);
                    radio_group4_sortasc.Checked = lzcol.IsAscendant;
                    radio_group4_sortdesc.Checked = !radio_group4_sortasc.Checked;
                    panel_group4.Enabled = combo_group4.SelectedIndex > 0;
                }
            }
            
        }

        /// <summary>
        /// 对分组和排序的UI进行操作
        /// </summary>
        private void ActionPageGroups()
        {
            InitGroupCombox();
        }

        /// <summary>
        /// 对格式的UI进行操作
        /// </summary>
        private void ActionPageFormat()
        {
            // The format list follows the grid row order. Its indexes are used as grid row indexes
            // by the caption, alignment, decimals and hide handlers.
            List<string> grid_items = lzSourceGridUseField.Rows.Select(
                row => row[0].DisplayText).ToList();
            listBox_TableAllField.Items.Clear();
            grid_items.ForEach(item => listBox_TableAllField.Items.Add(item));

            if (listBox_TableAllField.Items.Count > 0)
                listBox_TableAllField.SelectedIndex = 0;

            textBox_TableName.Text = LZTableDefine.TableName;
            textBox_Descption.Text = LZTableDefine.Description;

            // 获取当前选择的类别
            GetSelCategoryList();
        }

        #region 其他的UI组件的事件处理

        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 3 is the category page and needs no action here. Leaving it for the field page
            // rebuilds the tree only when a category was clicked.
            switch (tabControlMain.SelectedIndex)
            {
                case 0:
                    // The tree is rebuilt only after a click in the category list, then the flag
                    // is reset.
                    if(_bSelcatChanged)
                    {
                        _SystemInnerColumns = new List<LZColumnDefine>(TableDefine.columnList);

                        // 重新构建树形节点
                        treeViewAllField.Nodes.Clear();
                        treeViewAllField.Nodes.AddRange(ScheduleManage.BuildAllUsefulFieldsTreeNodeArray(_scm));
                        _bSelcatChanged = false;
                    }

                    ActionPageFields();
                    break;
                case 1:
                    ActionPageGroups();
                    break;
                case 2:
                    ActionPageFormat();
                    break;
            }
        }

        /// <summary>
        /// 选择的ListBox的index发生改变时应该
        /// 重置一系列相关的UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_TableAllField_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selIndex = listBox_TableAllField.SelectedIndex;
            // A selection outside the grid's row range is ignored.
            if (selIndex < 0 || selIndex >= lzSourceGridUseField.Rows.Count) { return; }

            LZColumnDefine col = lzSourceGridUseField.Rows[
                listBox_TableAllField.SelectedIndex].Tag as LZColumnDefine;
            if (col == null) return;
            textBox_FieldCaption.Text = col.ColumnName;
            // An alignment not offered in the combo, such as "left", gives -1 and leaves the combo
            // empty.
            combo_Field_HorAlign.SelectedIndex = combo_Field_HorAlign.FindString(
                col.ColumnHorAlign.ToString());
            checkBox_HideField.Checked = col.ColumnIsHide;

            // PointNumber
            comboBox_Field_PointNumber.SelectedIndex = col.PointNumber;
        }
        #endregion

        /// <summary>
        /// Rejects a column whose ColumnName is already in the grid and returns false. Otherwise
        /// the column goes into a new row appended at the end and that row gets focus. When frm is
        /// given and exactly one row is selected, the new row is inserted at that index instead.
        /// </summary>
        private bool InsertColumnToGrid(LZSourceGrid grid, LZColumnDefine column,
            System.Windows.Forms.Form frm = null)
        {
            if (grid.Rows.Any(row => row.Tag is LZColumnDefine &&
                ((LZColumnDefine)row.Tag).ColumnName == column.ColumnName))
            {
                MessageBox.Show(string.Format("当前标签中已包含{0}参数，请重新选择！", column.ColumnName));
                return false;
            }
            
            int iNewRow = grid.Rows.Count;
            // right click add work
            if(frm != null)
            {
                int iRowCnt = grid.Selection.GetSelectionRegion().GetRowsIndex().Count();
                if (iRowCnt == 1)
                {
                    int iRowIndex = grid.Selection.GetSelectionRegion().GetRowsIndex().First();
                    grid.Rows.Insert(iRowIndex); // 选中的行特殊处理
                    iNewRow = iRowIndex;
                }
            }

            if (iNewRow == grid.Rows.Count)
                grid.Rows.Add(new Row());
            grid.Selection
                .Focus(new Position(iNewRow, 0), true);
            grid.Rows[iNewRow].Tag = column;
            grid.Rows[iNewRow].Cells.Add(new Cell(column.ColumnName, typeof(System.String)));
            // The alignment cell is added only while the row has fewer than 5 cells. The hide
            // checkbox is added only for columns with ColumnIsNeedHide, so column 2 does not
            // always exist.
            if(grid.Rows[iNewRow].Cells.Count() < 5)
            {
                Cell cell = new Cell(column.ColumnHorAlign.ToString(), typeof(System.String));
                cell.Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(System.String), _HorizonAlignNames, true);
                this.lzSourceGridUseField.Rows[
                    iNewRow].Cells.
                    Add(cell);
            }

            if (column.ColumnIsNeedHide)
            {
                SourceGrid.Cells.CheckBox cell2 = new SourceGrid.Cells.CheckBox(null, column.ColumnIsHide);
                this.lzSourceGridUseField.Rows[iNewRow].Cells.Add(cell2);
            }

            if (LZTableDefine.SourceGridStyle == EnumTableStyle.MARIX)
            {
                // The count already includes the row just added. A matrix table therefore holds
                // exactly MARIX_TABLE_MAX_COLUMN_COUNT rows before this message appears.
                if (lzSourceGridUseField.Rows.Count > TableDefine.MARIX_TABLE_MAX_COLUMN_COUNT)
                {
                    MessageBox.Show(string.Format("矩阵表格最多只能{0}列，请重新选择！",
                        TableDefine.MARIX_TABLE_MAX_COLUMN_COUNT));
                    RemoveColumnFromGrid(grid, column);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the row at rowIndex with a fresh row tagged with column. The duplicate-name
        /// check ignores that row, so a column can keep its own name while being edited.
        /// </summary>
        private bool EditColumnToGrid(LZSourceGrid grid, LZColumnDefine column, int rowIndex)
        {
            if (grid.Rows.Any(row => row.Tag is LZColumnDefine &&
                ((LZColumnDefine)row.Tag).ColumnName == column.ColumnName &&
                grid.Rows.IndexOf(row) != rowIndex))
            {
                MessageBox.Show(string.Format("当前标签中已包含{0}参数，请重新选择！", column.ColumnName));
                return false;
            }

            Row oldRow = grid.Rows[rowIndex];
            grid.Rows[rowIndex] = new Row();
            grid.Rows[rowIndex].Tag = column;
            grid.Rows[rowIndex].Cells.Add(new Cell(column.ColumnName, typeof(System.String)));
            
            // The alignment cell is added only when the fresh row has fewer cells than the row it
            // replaced.
            if(grid.Rows[rowIndex].Cells.Count() < oldRow.Cells.Count)
            {
                Cell cell = new Cell(column.ColumnHorAlign.ToString(), typeof(System.String));
                cell.Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(System.String), _HorizonAlignNames, true);
                grid.Rows[rowIndex].Cells.Add(cell);
            }
                    
            if (column.ColumnIsNeedHide)
            {
                SourceGrid.Cells.CheckBox cell = new SourceGrid.Cells.CheckBox(null, column.ColumnIsHide);
                grid.Rows[rowIndex].Cells.Add
                    (cell);
            }

            return true;
        }

        /// <summary>
        /// Removes the first row whose tag matches column. Nothing happens when no row matches.
        /// </summary>
        private void RemoveColumnFromGrid(LZSourceGrid grid, LZColumnDefine column)
        {
            RowInfo row = grid.Rows.FirstOrDefault(
                                r => r.Tag as LZColumnDefine == column);
            if (row != null)
                grid.Rows.Remove(row);
        }

        #region 左侧选择区域

        private void linkEvents_Executed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 编辑统计字段
        /// </summary>
        private void EditTJField(FormTongji frmTJ, LZColumnDefine field)
        {
            // Only OK replaces the column. Passing this makes the new row follow the
            // single-row-selection insert in InsertColumnToGrid. The dialog is disposed on either
            // result. The dialog offers the columns chosen so far.
            frmTJ.SelColumnList = new List<LZColumnDefine>(_selUsedColumnList);
            if (frmTJ.ShowDialog() == DialogResult.OK)
            {
                RemoveColumnFromGrid(lzSourceGridUseField,field);
                
                // 返回一个 LZColumnDefine 对象
                field = frmTJ.UserDef.GenerateTongjiFieldDef();
                InsertColumnToGrid(lzSourceGridUseField,field,this);
                
            }
            frmTJ.Dispose();
        }

        private void EditJSField(FormCalc frmJS, LZColumnDefine field)
        {
            if (frmJS.ShowDialog() == DialogResult.OK)
            {
                LZColumnDefine lzCol = frmJS.CalcColumn;
                RemoveColumnFromGrid(lzSourceGridUseField,field);
                // No form is passed, so the calculated column is always appended at the end.
                InsertColumnToGrid(lzSourceGridUseField,lzCol);
            }
            frmJS.Dispose();
        }

        private void EditMarixSubTabl(FormMarixSubTable frmMST, LZColumnDefine field)
        {
            if (frmMST.ShowDialog() == DialogResult.OK)
            {
                RemoveColumnFromGrid(lzSourceGridUseField,field);
                field = frmMST.CalcProp;

                InsertColumnToGrid(lzSourceGridUseField,field);
            }
            frmMST.Dispose();
        }

        /// <summary>
        /// 属性名称改动，则其余子节点随之改动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewAllField_AfterCheck(object sender, TreeViewEventArgs e)
        {
            //分类节点增加隔离逻辑
            if (e.Action != TreeViewAction.Unknown)
            {
                TreeNode currentNode = e.Node;
                // Children follow the node's new state before any columns are added or removed.
                CheckAllChildNodes(currentNode, currentNode.Checked);

                // 如果是“公用属性-实例属性”节点或“公用属性-类型属性”节点，则改变当前类别
                if(currentNode.Text == "公用属性-实例属性")
                {
                    if(currentNode.Checked)
                    {
                        // 增加实例属性
                        var typeFields = _selUsedColumnList.Where(b => b.ColumnSourceType == EnumColumnSoureType.Type);
                        foreach(LZColumnDefine type in typeFields)
                        {
                            int cnt = LZTableDefine.lzColDefineList.Count(b =>
                                b.ColumnSourceType == EnumColumnSoureType.Type &&
                                b.SourceType == type.SourceType);
                            
                            if (cnt < treeViewAllField.Nodes.Count)
                            {
                                // The copy is deep, so changing its source type leaves the type
                                // column it came from unchanged.
                                LZColumnDefine instance = LitJsonUtility.DeepCopy(type);
                                instance.ColumnSourceType = EnumColumnSoureType.Instance;
                                InsertColumnToGrid(lzSourceGridUseField,instance);
                            }
                        }
                    }
                    else
                    {
                        List<LZColumnDefine> coldefs = lzSourceGridUseField.Rows.Select(b => b.Tag as LZColumnDefine).ToList();
                        coldefs.ForEach(coldef =>
                        {
                            if (coldef.ColumnSourceType == EnumColumnSoureType.Instance)
                            {
                                LZColumnDefine lzCol = _selUsedColumnList.FirstOrDefault(b =>
                                    b.ColumnSourceType == EnumColumnSoureType.Type &&
                                    b.SourceType == coldef.SourceType);
                                if (lzCol != null)
                                {
                                    LZColumnDefine lzSn2 = _selUsedColumnList.FirstOrDefault(b =>
                                        b.ColumnSourceType == EnumColumnSoureType.Type);
                                    if (lzSn2 != null)
                                    RemoveColumnFromGrid(lzSourceGridUseField, lzCol);
                                }
                            }
                        });
                    }
                }
                else if (currentNode.Text == "公用属性-类型属性")
                {
                    if (currentNode.Checked)
                    {
                        // 增加类型属性
                        var typeFields = _selUsedColumnList.Where(b => b.ColumnSourceType == EnumColumnSoureType.Instance);
                        foreach (LZColumnDefine instance in typeFields)
                        {
                            int cnt = LZTableDefine.lzColDefineList.Count(b =>
                                b.ColumnSourceType == EnumColumnSoureType.Instance &&
                                b.SourceType == instance.SourceType);
                            
                            if(cnt < treeViewAllField.Nodes.Count)
                            {
                                LZColumnDefine type = LitJsonUtility.DeepCopy(instance);
                                type.ColumnSourceType = EnumColumnSoureType.Type;
                                InsertColumnToGrid(lzSourceGridUseField,type);
                            }
                        }
                    }
                    else
                    {
                        List<LZColumnDefine> coldefs = lzSourceGridUseField.Rows.Select(b => b.Tag as LZColumnDefine).ToList();
                        coldefs.ForEach(coldef =>
                        {
                            if (coldef.ColumnSourceType == EnumColumnSoureType.Type)
                            {
                                LZColumnDefine lzCol = _selUsedColumnList.FirstOrDefault(b =>
                                    b.ColumnSourceType == EnumColumnSoureType.Instance &&
                                    b.SourceType == coldef.SourceType);
                                RowInfo lzSn1 = lzSourceGridUseField.Rows.FirstOrDefault(b =>
                                    b.Tag as LZColumnDefine == coldef && (
                                    (b.Tag as LZColumnDefine).ColumnSourceType == EnumColumnSoureType.Type));
                                if (lzCol != null && lzSn1 != null)
                                {
                                    RowInfo lzSn2 = lzSourceGridUseField.Rows.FirstOrDefault(b =>
                                       b.Tag as LZColumnDefine == lzCol && (b.Tag as LZColumnDefine).
                                       ColumnSourceType == EnumColumnSoureType.Instance);
                                    if (lzSn2 != null)
                                        RemoveColumnFromGrid(lzSourceGridUseField, lzCol);
                                }
                            }
                        });
                    }
                }
                else
                {
                    TreeNode selnode = e.Node;

                    // 判断其是否是最后一层的文件传来的值
                    bool isTreeViewLeaves = selnode.Tag is Category;

                    if (selnode.Checked)
                        AddNodeInGrid(selnode);
                    else
                    {
                        if (!isTreeViewLeaves)
                        {
                            // Node text has the form "group~name". rowGroup[1] exists only when
                            // the text contains '~'.
                            string[] rowGroup = selnode.Text.Split(new char[] { '~' });

                            // 判断其是否存在于表格中，如果不存在则更改去选中状态
                            bool isIN = lzSourceGridUseField.Rows.Any(row =>
                            {
                                // 公用属性
                                if (row.Tag is LZColumnDefine)
                                {
                                    LZColumnDefine def = (LZColumnDefine)row.Tag;
                                    if (def.ColumnSourceType == EnumColumnSoureType.Type &&
                                        rowGroup[0] == "公用属性-类型属性" && rowGroup[1] == def.SourceType)
                                        return true;
                                    if (def.ColumnSourceType == EnumColumnSoureType.Instance &&
                                        rowGroup[0] == "公用属性-实例属性" && rowGroup[1] == def.SourceType)
                                        return true;
                                }
                                else
                                {
                                    LZMarixTableDefine def = (LZMarixTableDefine)row.Tag;
                                    if (rowGroup[0] == "公用属性-类型属性" && rowGroup[1] == def.NestTypeItemName)
                                        return true;
                                    if (rowGroup[0] == "公用属性-实例属性" && rowGroup[1] == def.NestTypeItemName)
                                        return true;
                                }
                                return false;
                            });

                            // The node stays checked while the grid still has a column of that
                            // group and name. Setting it from code does not re-enter this handler.
                            selnode.Checked = isIN;
                        }
                        else
                        {
                            // The leaf's column has the parameter's name (the parent's text after '~') as its uid.
                            string fieldId = selnode.Parent.Text.Split('~')[1].Replace("\r", "").Replace("\n", "");
                            List<LZColumnDefine> defList = lzSourceGridUseField.Rows.Select(
                                row => row.Tag).Cast<LZColumnDefine>().ToList();
                            LZColumnDefine lzcol = defList.FirstOrDefault(lx => lx.ColumnUid == fieldId);
                            if (lzcol != null)
                                    RemoveColumnFromGrid(lzSourceGridUseField, lzcol);
                        }
                    }

                    // The used-column list is rebuilt from the grid rows after every add or
                    // remove, so it always follows the grid order.
                    _selUsedColumnList = new List<LZColumnDefine>();
                    lzSourceGridUseField.Rows.ForEach(row =>
                    {
                        _selUsedColumnList.Add(row.Tag as LZColumnDefine);
                    });

                    // The parent is updated last, from the children's final state.
                    SetParentNodeState(currentNode);
                }
                
            }
        }

        /// <summary>
        /// Checks the parent when at least one child is checked and unchecks it when none are. Only
        /// one level upward is updated.
        /// </summary>
        private void SetParentNodeState(TreeNode currentNode)
        {
            if (currentNode.Parent != null)
            {
                int nSelCount = 0;
                for (int i = 0; i < currentNode.Parent.Nodes.Count; i++)
                {
                    if (currentNode.Parent.Nodes[i].Checked)
                    {
                        nSelCount++;
                    }
                }

                if (nSelCount == 0)
                {
                    currentNode.Parent.Checked = false;
                }
                else
                {
                    currentNode.Parent.Checked = true;
                }

            }
        }

        /// <summary>
        /// Sets every descendant to the given state. Each change raises AfterCheck with Action
        /// Unknown, which the handler ignores.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {

            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// 为表格表示新的一行
        /// </summary>
        /// <param name="selnode"></param>
        private void AddNodeInGrid(TreeNode selnode)
        {
            // Only nodes tagged with a Category add columns. The parent node's text carries
            // "group~name".
            if (selnode.Tag is Category)
            {
                TreeNode parentNode = selnode.Parent;
                {
                    string[] rowGroup = parentNode.Text.Split(new char[] {'~'});
                    #region 公用属性

                    if (rowGroup[0] == "公用属性-类型属性" || 
                        rowGroup[0] == "公用属性-实例属性")
                    {
                        // A common property is skipped when a Type column with this SourceType is
                        // already in use, whether the node is under the instance or the type
                        // group.
                        if (!_selUsedColumnList.Any(ln =>
                            ln.ColumnSourceType == EnumColumnSoureType.Type &&
                            ln.SourceType == rowGroup[1]))
                        {
                            LZColumnDefine column = _SystemInnerColumns.FirstOrDefault(ln =>
                                ln.ColumnSourceType == EnumColumnSoureType.Type &&
                                ln.SourceType == rowGroup[1]);
                            if (column != null)
                            {
                                // The template in _SystemInnerColumns is copied, so the new column
                                // can be changed without touching it.
                                LZColumnDefine neewcolumn = column.Copy() as LZColumnDefine;
                                neewcolumn.SourceType = rowGroup[1];

                                if (rowGroup[0] == "公用属性-实例属性")
                                {
                                    neewcolumn.ColumnSourceType =
                                        EnumColumnSoureType.Instance;
                                    neewcolumn.ColumnAloneWidth = lzSourceGridUseField.Columns[0].Width;
                                    if (!InsertColumnToGrid(
                                        lzSourceGridUseField,neewcolumn))
                                        selnode.Checked = false;
                                    else
                                        _selUsedColumnList.Add(neewcolumn);
                                }
                                else
                                {
                                    neewcolumn.ColumnSourceType =
                                        EnumColumnSoureType.Type;
                                    neewcolumn.ColumnAloneWidth = lzSourceGridUseField.Columns[0].Width;
                                    if (!InsertColumnToGrid(
                                        lzSourceGridUseField,neewcolumn))
                                        selnode.Checked = false;
                                    else
                                        _selUsedColumnList.Add(neewcolumn);
                                }
                            }
                        }


                        // Common-property nodes never fall through to the parameter handling
                        // below.
                        return;
                    }
                    #endregion


                    string tagValue = selnode.Tag.ToString();
                    Guid guid;
                    // guid is only meaningful when bGuid is true.
                    bool bGuid = Guid.TryParse(tagValue, out guid);

                    // The text after '~' may span several lines. CR is removed, the first line is
                    // taken, and the part before the first '.' becomes the name. For example
                    // "A.B\r\nC" gives allparamname "A.B\nC", fieldname[0] "A.B" and rangename[0]
                    // "A".
                    string allparamname = rowGroup[1].Replace("\r", "");
                    string[] fieldname = allparamname.Split(new char[] {'\n'});
                    string[] rangename = fieldname[0].Split(new char[] {'.'});
                    // Names starting with "嵌套" skip the statistic, calculated and matrix dialogs
                    // and become plain data columns.
                    if (allparamname.IndexOf("嵌套", StringComparison.Ordinal) != 0)
                    {
                        if (tagValue.StartsWith("TongJi"))
                        {
                            TableHeadPropCodeProc headList =
                                LZScheduleUtils.DecodePropCode(tagValue);
                            TongjiFieldDef fieldDef =
                            TongjiFieldDef.CreateTongjiFieldDefine(headList);
                            if(fieldDef != null)
                            {
                                FormTongji frmTJ = new FormTongji(RevitDoc, fieldDef.GenerateFormTongjiDef());
                                EditTJField(frmTJ, fieldDef);
                                // The dialog adds the column itself, so the tree node is unchecked
                                // again.
                                selnode.Checked = false;
                                return;
                            }
                        }
                        else if (tagValue.StartsWith("JISUAN"))
                        {
                            FormCalc frmJS = new FormCalc(LZTableDefine);
                            TableHeadPropCodeProc headList =
                                LZScheduleUtils.DecodePropCode(tagValue);
                            LZColumnDefine field = new LZColumnDefine();
                            field.ColumnSourceType = EnumColumnSoureType.Calc;
                            field.ColumnName = headList.FieldName;
                            field.ColumnUid = headList.FieldId;
                            // 要兼容原有的定义，解码是计算
                            field.IsManualInput = headList.IsManualInput;
                            field.ManualDataList = headList.ManualDataList;
                            field.Formula = headList.Formula;
                            field.ColumnCalcType = headList.CalcType;
                            field.PointNumber = headList.PointNumberType;
                            field.ColumnComments = headList.Comments;
                            frmJS.CalcColumn = field;

                            if (frmJS.CalcColumn != null)
                            {
                                EditJSField(frmJS, field);
                                selnode.Checked = false;
                                return;
                            }
                        }
                        else
                        {
                            // A GUID tag opens the matrix sub-table dialog only when it matches a
                            // schedulable parameter whose category is known and an edit table was
                            // created. Otherwise it falls through to a plain data column.
                            if (bGuid)
                            {
                                var platformParam = _scm.SchedulableParamList.FirstOrDefault
                                    (param =>
                                    {
                                        return param.FieldId == tagValue;
                                    });

                                if(platformParam != null)
                                {
                                    var ct = _scm.CategoryList.FirstOrDefault(c => c.Id.IntegerValue == platformParam.CatId);
                                    if(ct != null)
                                    {
                                        FormMarixSubTable frmMST = new FormMarixSubTable(ct, platformParam);

                                        LZColumnDefine lzcol = new LZColumnDefine();
                                        lzcol.ColumnSourceType = EnumColumnSoureType.Data;
                                        lzcol.ColumnName = rangename[0];
                                        lzcol.ColumnScheduleUid = ct.Id.IntegerValue.ToString();
                                        lzcol.SourceType = rangename[0];
                                        lzcol.IsManualInput = false;
                                        frmMST.CalcProp = lzcol;
                                        if (frmMST.editTable != null)
                                        {
                                            EditMarixSubTabl(frmMST, lzcol);
                                            selnode.Checked = false;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }


                    LZColumnDefine propColdef = new LZColumnDefine();
                    propColdef.ColumnSourceType = EnumColumnSoureType.Data;
                    propColdef.SourceType = guid.ToString();

                    // Only the "属性类型" groups and the custom type id change the column. Other
                    // groups add it with just the values set above.
                    switch (rowGroup[0])
                    {
                    case "类型属性-属性名":
                        break;
                    case "类型属性-属性类型": // 既有明细，又有矩阵
                        propColdef.ColumnName = rangename[0];
                        propColdef.SourceType = guid.ToString();
                        // Tags starting with "milato" leave ColumnUid unset.
                        if (tagValue.IndexOf("milato", StringComparison.Ordinal) == 0)
                        {
                        }
                        else
                        {
                            // The uid is the full node text with the line breaks removed, so
                            // "A.B\nC" gives "A.BC".
                            propColdef.ColumnUid = allparamname.Replace("\n", "");
                        }

                        propColdef.DataType = ParamComponentDataUtility.GetComponentDataType("Type",
                            propColdef.ColumnName);
                        break;
                    case "类型属性-单位信息":
                        break;
                    case "类型属性-数值信息":
                        break;
                    case "类型属性-单位类型":
                        break;
                    case "类型属性-类型ID":
                        break;
                    case "类型属性-标签内其他属性":
                        break;
                    case "实例属性-属性名":
                        break;
                    case "实例属性-属性类型":
                        propColdef.ColumnName = rangename[0];
                        propColdef.SourceType = guid.ToString();
                        if (tagValue.IndexOf("milato", StringComparison.Ordinal) == 0)
                        {
                        }
                        else
                        {
                            propColdef.ColumnUid = allparamname.Replace("\n", "");
                        }
                        propColdef.DataType = ParamComponentDataUtility.GetComponentDataType("Instance", propColdef.ColumnName);
                        break;
                    case "实例属性-单位信息":
                        break;
                    case "实例属性-数值信息":
                        break;
                    case "实例属性-单位类型":
                        break;
                    case "实例属性-类型ID":
                        break;
                    case "实例属性-标签内其他属性":
                        break;
                    case "自定义属性-属性名":
                        break;
                    case "自定义属性-属性类型":
                        break;
                    case "自定义属性-单位信息":
                        break;
                    case "自定义属性-数值信息":
                        break;
                    case "自定义属性-单位类型":
                        break;
                    case "自定义属性-类型ID":
                        propColdef.SourceType = tagValue;
                        break;
                    case "自定义属性-标签内其他属性":
                        break;
                    default:
                        break;
                    }


                    if (!_selUsedColumnList.Any(b => b.ColumnName == allparamname &&
                        b.SourceType == tagValue))
                    {
                        // 表格列数未达到上限，进行明细表定义
                        if (lzSourceGridUseField.Rows.Count <=
                            TableDefine.TABLE_MAX_COLUMN_COUNT)
                        {
                            propColdef.ColumnAloneWidth =
                                lzSourceGridUseField.Columns[0].Width;
                            if (!InsertColumnToGrid(
                                lzSourceGridUseField,propColdef))
                                selnode.Checked = false;
                            else
                                _selUsedColumnList.Add(propColdef);
                        }
                        else
                        {
                            MessageBox.Show("达到明细表最大列数！");
                            selnode.Checked = false;
                        }
                    }
                }
            }
        }

        #endregion

        private void MenuItemTongji_Click(object sender, EventArgs e)
        {
            TongjiFieldDef newField = TongjiFieldDef.CreateNewField();
            FormTongji frmTJ = new FormTongji(RevitDoc, newField.GenerateFormTongjiDef());
            EditTJField(frmTJ, newField);
        }

        private void MenuItemCalc_Click(object sender, EventArgs e)
        {
            FormCalc frmJS = new FormCalc(LZTableDefine);
            LZColumnDefine newField = new LZColumnDefine();
            newField.ColumnSourceType = EnumColumnSoureType.Calc;
            newField.Formula = string.Empty;
            frmJS.CalcColumn = newField;
            if (frmJS.CalcColumn != null) { EditJSField(frmJS, newField); }
        }
        
        /// <summary>
        /// 使用体量参数表格的参数的矩阵表格定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSubTable_Click(object sender, EventArgs e)
        {
            // No candidate shows a message. More than one lets the user pick in FormSelectMarix.
            // Exactly one opens the sub-table dialog directly.
            List<LZColumnDefine> zgCols = GetAvailableFields(_selUsedColumnList);
            // 选中明细单元格的
            if (zgCols.Count == 0)
                MessageBox.Show("请先选择具有多档位统计要求的参数！");
            else if (zgCols.Count > 1)
            {
                List<string> zgColSource = zgCols.Select(co => co.SourceType).ToList();
                FormSelectMarix frmFSM = new FormSelectMarix(GetGroupFields(_selUsedColumnList),zgColSource);
                if (frmFSM.ShowDialog() == DialogResult.OK)
                {
                    List<LZColumnDefine> selCols = frmFSM.SelCols;
					if(selCols.Any())
					{
						FormMarixSubTable frmMST = new FormMarixSubTable(frmFSM.SelCols[0],
							selCols.Select(c1 => c1.SourceType).ToList());
					
						if (frmMST.editTable != null)
						{
							MessageBox.Show(frmMST.CalcProp.ColumnName);

							LZColumnDefine field = new LZColumnDefine();
							field.ColumnSourceType = EnumColumnSoureType.MatrixTable;
							// field is never placed in the grid, so the removal inside
							// EditMarixSubTabl finds nothing. The column that gets inserted is
							// frmMST.CalcProp.
							frmMST.CalcProp.ColumnSourceType =
								EnumColumnSoureType.Data;

							EditMarixSubTabl(frmMST,field);
						}
						else
						{
							MessageBox.Show("请重新创建矩阵表格！");
						}
					}
				}
                frmFSM.Dispose();
            }
            else
            {
                FormMarixSubTable frmMST = new FormMarixSubTable(zgCols[0]);
                if (frmMST.editTable != null)
                {
                    MessageBox.Show(frmMST.CalcProp.ColumnName);
                    LZColumnDefine field = new LZColumnDefine();
                    field.ColumnSourceType = EnumColumnSoureType.MatrixTable;
                    frmMST.CalcProp.ColumnSourceType =
                        EnumColumnSoureType.Data;
                    // As in the branch above, the inserted column is frmMST.CalcProp, marked as
                    // Data; field only serves as the removal key.
                    EditMarixSubTabl(frmMST,field);
                }
                else
                {
                    MessageBox.Show("请重新创建矩阵表格！");
                }
            }
        }

        /// <summary>
        /// 获取明细表可以作为矩阵列的条件的属性
        /// 可以作为矩阵行列，但是不能作为矩阵内容
        /// （1）不是数值型的
        /// （2）分析类型不是体量参数的
        /// （3）选择的明细表列中不能有已经是矩阵
        /// </summary>
        private List<LZColumnDefine> GetAvailableFields(
            List<LZColumnDefine> selectedFields)
        {
            // Candidates are the non-numeric Data columns, ordered by ColumnAloneWidth. A column
            // is kept when a neighbour in that order has a width exactly one apart. Widths 3, 4
            // and 7 keep the 3 and 4 columns and drop the 7.
            List<LZColumnDefine> fields = selectedFields.Where(field => field.DataType != "数值型"
                && field.ColumnSourceType == EnumColumnSoureType.Data).OrderBy(field => field.ColumnAloneWidth).ToList();

            List<LZColumnDefine> noneMarixFields = selectedFields.Where(nmfield =>
                nmfield.ColumnSourceType != EnumColumnSoureType.MatrixTable).ToList();

            List<LZColumnDefine> filterFields = new List<LZColumnDefine>();

            for(int i = 0; i<fields.Count; i++)
            {
                if (ScheduleManage.IsFilteredField(RevitDoc, fields[i].ColumnScheduleUid, 
                    fields[i].SourceType))
                    continue;

                if (!noneMarixFields.Contains(fields[i]))
                    continue;

                if (i != 0)
                {
                    // The neighbour comparison uses fields[i - 1] even when that column was
                    // skipped above by IsFilteredField.
                    if (fields[i - 1].ColumnAloneWidth + 1
                        == fields[i].ColumnAloneWidth)
                    {
                        if (!filterFields.Contains(fields[i-1]))
                        {
                            filterFields.Add(fields[i-1]);
                        }
                        filterFields.Add(fields[i]);
                    }
                }
                if(i != fields.Count - 1)
                {
                    if (fields[i + 1].ColumnAloneWidth - 1
                        == fields[i].ColumnAloneWidth)
                    {
                        if (!filterFields.Contains(fields[i+1]))
                        {
                            filterFields.Add(fields[i+1]);
                        }
                        // A column with adjacent widths on both sides is added once for each side,
                        // so widths 3, 4, 5 put the 4 column in the result twice. The count checks
                        // in MenuItemSubTable see every entry, including the repeats.
                        filterFields.Add(fields[i]);
                    }
                }
            }

            return filterFields;
        }


        /// <summary>
        /// 仅返回矩阵表格的行
        /// </summary>
        /// <param name="selectedFields"></param>
        private List<LZColumnDefine>  GetGroupFields(List<LZColumnDefine> selectedFields)
        {
            // Same filter and order as GetAvailableFields, without the width-adjacency test.
            List<LZColumnDefine> fields = selectedFields.Where(field => field.DataType != "数值型"
                && field.ColumnSourceType == EnumColumnSoureType.Data).OrderBy(field => field.ColumnAloneWidth).ToList();
            return fields;
        }

        #region caption hor precise hide

        private void MenuItemCusTom_Click(object sender, EventArgs e)
        {
            CustomFieldDef newField = CustomFieldDef.CreateNewField();
            FormCustom frmCustom = new FormCustom(newField);
            if (frmCustom.ShowDialog() == DialogResult.OK)
            {
                // 返回一个 LZColumnDefine 对象
                newField = frmCustom.UserDef.GenerateCustomFieldDef();
                InsertColumnToGrid(lzSourceGridUseField,newField);
            }
            frmCustom.Dispose();
        }


        /// <summary>
        /// 增加一个相应的列
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Custom and matrix entries are offered only for DETAIL tables. conMenuBtnAdd_Opened
            // repeats this because a right click on the button opens the menu without this
            // handler.
            MenuItemCusTom.Enabled = LZTableDefine.SourceGridStyle == EnumTableStyle.DETAIL;
            MenuItemSubTable.Enabled = LZTableDefine.SourceGridStyle == EnumTableStyle.DETAIL;

            // 显示菜单
            btnAdd.ContextMenuStrip.Show(btnAdd, new System.Drawing.Point(0, btnAdd.Height));
        }

        // 取消
        private void btnCalcle_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // 上移选择的单元格
            RowIndexCollection rics = lzSourceGridUseField.Selection.
                GetSelectionRegion().GetRowsIndex();
            List<int> rowid = rics.ToList();
            if (rowid.Count == 0) return;
            
            // Nothing moves when the topmost selected row is already row 0.
            rowid.Sort();
            if (rowid[0] == 0) return;

            // Rows are swapped in ascending order, so a block of selected rows moves up as a unit.
            // For rows [r0, r1, r2, r3] with 2 and 3 selected, the result is [r0, r2, r3, r1].
            foreach (int rowindex in rowid)
            {
                Range rg = lzSourceGridUseField.Rows[rowindex];
                lzSourceGridUseField.Rows[rowindex] =
                    lzSourceGridUseField.Rows[rowindex - 1];
                lzSourceGridUseField.Rows[rowindex - 1] = rg;
            }

            // The selection region is shifted by the same one row, so it follows the moved rows.
            RangeRegion region = new RangeRegion(lzSourceGridUseField.Selection.GetSelectionRegion().GetBounds(lzSourceGridUseField.Grid));
            region.TranslateRows(-1);
            lzSourceGridUseField.Selection.ResetSelection(false);
            lzSourceGridUseField.Selection.SelectRange(region, true);
            for (int i = 0; i < rowid.Count; i++)
                lzSourceGridUseField.Rows[rowid[i] - 1].Selected = true;
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, EventArgs e)
        {
            RowIndexCollection rics = lzSourceGridUseField.Selection.
                GetSelectionRegion().GetRowsIndex();
            List<int> rowid = rics.ToList();
            // Descending order checks the largest selected index first. If the block already
            // touches the last row, the method returns before anything is swapped.
            rowid.Sort((x, y) => -x.CompareTo(y));
            foreach (int rowindex in rowid)
            {
                if (rowindex == lzSourceGridUseField.Rows.Count-1)
                    return;
                Range rg = lzSourceGridUseField.Rows[rowindex];
                lzSourceGridUseField.Rows[rowindex] =
                    lzSourceGridUseField.Rows[rowindex + 1];
                lzSourceGridUseField.Rows[rowindex + 1] = rg;
            }

            RangeRegion region = new RangeRegion(lzSourceGridUseField.Selection.GetSelectionRegion().GetBounds(lzSourceGridUseField.Grid));
            // The selection region is shifted down one row, so it follows the moved rows.
            region.TranslateRows(1);
            lzSourceGridUseField.Selection.ResetSelection(false);
            lzSourceGridUseField.Selection.SelectRange(region, true);
            for (int i = 0; i < rowid.Count; i++)
                lzSourceGridUseField.Rows[rowid[i] + 1].Selected = true;
        }

        private void btnDel_Click(object sender, EventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// 确定操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // 检查明细表的输入
            if (LZTableDefine.UseFieldType == UseFieldType.Detail)
            {
                // The checks before Catlist is rewritten return without touching the definition.
                if (lzSourceGridUseField.Rows.Count <= 0)
                {
                    MessageBox.Show("请确认选择明细表的列！");
                    return;
                }
            }
            else if (LZTableDefine.UseFieldType == UseFieldType.List)
            {
                // 检查矩阵表格列表的输入
                if (lzSourceGridUseField.Rows.Count != 2)
                {
                    // A list table needs exactly two rows, both with a column definition and
                    // neither numeric.
                    MessageBox.Show("列表只能包括两列（列编号和矩阵表格名称），请确认选择对应列！");
                    return;
                }
                else
                {
                    LZColumnDefine lzcol1 = lzSourceGridUseField.Rows[0].Tag as LZColumnDefine;
                    LZColumnDefine lzcol2 = lzSourceGridUseField.Rows[1].Tag as LZColumnDefine;

                    if (lzcol1 == null || lzcol2 == null)
                    {
                        MessageBox.Show("列定义为空，请重新选择！");
                        return;
                    }

                    if (lzcol1.DataType == "数值型")
                    {
                        MessageBox.Show("第一列不能为数值型，请重新选择！");
                        return;
                    }

                    if (lzcol2.DataType == "数值型")
                    {
                        MessageBox.Show("第二列不能为数值型，请重新选择！");
                        return;
                    }
                    
                    // Requires the first checked item to match a Revit category; otherwise a
                    // message is shown and nothing is stored.
                    string firstCatName = checkedListBoxCategory.CheckedItems.Count > 0 ?
                        checkedListBoxCategory.CheckedItems[0] as string : null;
                    ElementId listCatId = _catlist.Where(cat =>
                    cat.Name == firstCatName).
                    Select(cat => cat.Id).FirstOrDefault();
                    if (listCatId == null)
                    {
                        MessageBox.Show("请选择一个有效的类别！");
                        return;
                    }
                    _LZTableDefine.Tag = listCatId;
                    _LZTableDefine.ListField.GroupName = lzcol1.ColumnName;
                    _LZTableDefine.ListField.MatrixTableName = lzcol2.ColumnName;
                }
            }
            else if(LZTableDefine.UseFieldType == UseFieldType.Count)
            {
                // A count table needs exactly one row.
                if (lzSourceGridUseField.Rows.Count != 1)
                {
                    MessageBox.Show("统计表格只能包括一列，请确认选择对应列！");
                    return;
                }
            }

            // 将checkedListBox中选择的标签记录到列表中
            _LZTableDefine.Catlist.Clear();
            foreach (string s in checkedListBoxCategory.CheckedItems)
            {
                List<Category> cats = _catlist.Where(cat => cat.Name == s).ToList();
                if (cats.Any())
                    _LZTableDefine.Catlist.Add(s);
                else if (s == LZTableDefine.CustomCategory)
                    _LZTableDefine.Catlist.Add(LZTableDefine.CustomCategory);
            }

            // The stored column order is the grid row order. A row whose tag is not an
            // LZColumnDefine becomes a null entry.
            _LZTableDefine.lzColDefineList.Clear();
            _LZTableDefine.lzColDefineList.AddRange(
                lzSourceGridUseField.Rows.Select(row => row.Tag as LZColumnDefine));

            // A类矩阵表格未添加
            if(_LZTableDefine.UseFieldType == UseFieldType.Detail)
            {
                ((LZTableDefine as DetailTableDefine).SubTables).Clear();
                _LZTableDefine.lzColDefineList.ForEach(lz =>
                {
                    if(lz.ColumnSourceType == EnumColumnSoureType.MatrixTable)
                    {
                        (LZTableDefine as DetailTableDefine).SubTables.Add
                        (LitJsonUtility.CreateSubTable(lz));
                    }
                });
            }
            

            // This check runs only after the format page has filled the list. It runs after
            // Catlist and the column list were written, so a rejection here leaves those already
            // updated.
            if (listBox_TableAllField.Items.Count > 0)
            {
                // 检查 A 类表格的列是否和矩阵表格的行相同
                IEnumerable<LZMarixTableDefine> atypeTables = LZTableDefine.lzColDefineList.Where(col =>
                        col.ColumnSourceType == EnumColumnSoureType.MatrixTable).
                    Where(col => col.DataType != "数值型").Select(col => col as LZMarixTableDefine);
                // A matrix column whose NestTypeItemName equals any field caption in the format
                // list is rejected.
                if (HaveSameField(atypeTables,(from object subItem in this.listBox_TableAllField.Items select subItem.ToString()).ToArray()))
                    return;
            }

            // The "无" placeholder sort entry is dropped before the definition is stored.
            List<SortAndGroup> sandlist = new List<SortAndGroup>();
            _LZTableDefine.SortList.ForEach(l =>{if (l.Item1 != "无"){sandlist.Add(l);}});
            _LZTableDefine.SortList.Clear();
            _LZTableDefine.SortList.AddRange(sandlist);

            // Group columns with an empty SourceType are dropped, which removes the "不分组"
            // placeholder added by InitGroupSort.
            List<LZColumnDefine> gpol = new List<LZColumnDefine>();
            _LZTableDefine.GroupColumns.ForEach(
                co => { if (!string.IsNullOrEmpty(co.SourceType)) gpol.Add(co); });
            _LZTableDefine.GroupColumns.Clear();
            _LZTableDefine.GroupColumns.AddRange(gpol);

            DialogResult = DialogResult.OK;
            Close();
        }

        private bool HaveSameField(IEnumerable<LZMarixTableDefine> subTables,
            string[] rowGroup)
        {
            foreach (LZMarixTableDefine smt in subTables)
            {
                if (rowGroup.Any(ro => ro == smt.NestTypeItemName))
                {
                    MessageBox.Show("矩阵表格中的列和明细矩阵中的列不能相同！");
                    return true;
                }
            }

            return false;
        }
        private void textBox_TableName_TextChanged(object sender, EventArgs e)
        {
            LZTableDefine.TableName = textBox_TableName.Text;
        }

        private void textBox_Descption_TextChanged(object sender, EventArgs e)
        {
            LZTableDefine.Description = textBox_Descption.Text;
        }

        private void textBox_FieldCaption_TextChanged(object sender, EventArgs e)
        {
            if (this.listBox_TableAllField.SelectedIndex < 0) return;
            LZColumnDefine col =
                lzSourceGridUseField.Rows[this.listBox_TableAllField.SelectedIndex].
                    Tag as LZColumnDefine;
            if(col != null)
                col.ColumnName = textBox_FieldCaption.Text;

            // Column 0 of the grid row holds the caption. This assumes the list selection is a
            // valid grid row index.
            lzSourceGridUseField[this.listBox_TableAllField.SelectedIndex,0].Value = textBox_FieldCaption.Text;
        }

        private void combo_Field_HorAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            LZColumnDefine col =
                lzSourceGridUseField.Rows[this.listBox_TableAllField.SelectedIndex].
                    Tag as LZColumnDefine;
            if(col != null)
                Enum.TryParse(combo_Field_HorAlign.SelectedItem.ToString(),
                out col.ColumnHorAlign);
            // Column 1 of the grid row holds the alignment cell.
            lzSourceGridUseField[this.listBox_TableAllField.SelectedIndex,1].Value = combo_Field_HorAlign.SelectedItem;
        }

        private void comboBox_Field_PointNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            LZColumnDefine col =
                lzSourceGridUseField.Rows[this.listBox_TableAllField.SelectedIndex].
                    Tag as LZColumnDefine;

            if (col != null)
                col.PointNumber = comboBox_Field_PointNumber.SelectedIndex;
        }

        private void checkBox_HideField_CheckedChanged(object sender, EventArgs e)
        {
            LZColumnDefine col =
                lzSourceGridUseField.Rows[this.listBox_TableAllField.SelectedIndex].
                    Tag as LZColumnDefine;
            if(col != null)
                col.ColumnIsHide = checkBox_HideField.Checked;

            // Column 2 holds the hide checkbox only for columns that need one.
            if (this.lzSourceGridUseField[this.listBox_TableAllField.SelectedIndex, 2] != null)
            {
                this.lzSourceGridUseField[this.listBox_TableAllField.SelectedIndex, 2].Value =
                    this.checkBox_HideField.Checked;
            }
        }

        private void checkedListBoxCategory_MouseClick(object sender, MouseEventArgs e)
        {
            // Any click marks the categories as changed, even one that does not toggle a check.
            _bSelcatChanged = true;
        }

        #region 分组和排序的处理

        /// <summary>
        /// Each later combo is enabled only while the one before it holds a real field, and each
        /// sort panel only while its own combo does.
        /// </summary>
        private void combo_group1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSel1 = combo_group1.SelectedIndex;
            panel_group1.Enabled = iSel1 > 0;
            combo_group2.Enabled = iSel1 > 0;
            panel_group2.Enabled = combo_group2.SelectedIndex > 0;
            combo_group3.Enabled = combo_group2.SelectedIndex > 0;
            panel_group3.Enabled = combo_group3.SelectedIndex > 0;
            combo_group4.Enabled = combo_group3.SelectedIndex > 0;
            panel_group4.Enabled = combo_group4.SelectedIndex > 0;

            // Index 0 ("不分组") and -1 both return here, so GroupColumns keeps whatever was stored
            // for this slot.
            if (iSel1 - 1 < 0) return;

            // When GroupColumns is shorter than this slot, the column is appended rather than
            // placed at the slot. With one stored entry, choosing slot 3 puts the column at index
            // 1.
            if (LZTableDefine.GroupColumns.Count > 0)
                LZTableDefine.GroupColumns[0] =
                lzSourceGridUseField.Rows[iSel1 - 1].Tag as LZColumnDefine;
            else
                LZTableDefine.GroupColumns.Add(
                    lzSourceGridUseField.Rows[iSel1 - 1].Tag as LZColumnDefine);
        }

        private void combo_group2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSel2 = combo_group2.SelectedIndex;
            panel_group2.Enabled = iSel2 > 0;
            combo_group3.Enabled = iSel2 > 0;
            panel_group3.Enabled = combo_group3.SelectedIndex > 0;
            combo_group4.Enabled = combo_group3.SelectedIndex > 0;
            panel_group4.Enabled = combo_group4.SelectedIndex > 0;

            if (iSel2 - 1 < 0) return;

            if (LZTableDefine.GroupColumns.Count > 1)
                LZTableDefine.GroupColumns[1] =
                lzSourceGridUseField.Rows[iSel2 - 1].Tag as LZColumnDefine;
            else
                LZTableDefine.GroupColumns.Add(
                    lzSourceGridUseField.Rows[iSel2 - 1].Tag as LZColumnDefine);
        }

        private void combo_group3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSel3 = combo_group3.SelectedIndex;
            panel_group3.Enabled = iSel3 > 0;
            combo_group4.Enabled = iSel3 > 0;
            panel_group4.Enabled = combo_group4.SelectedIndex > 0;

            if (iSel3 - 1 < 0) return;

            if (LZTableDefine.GroupColumns.Count > 2)
                LZTableDefine.GroupColumns[2] =
                lzSourceGridUseField.Rows[iSel3 - 1].Tag as LZColumnDefine;
            else
                LZTableDefine.GroupColumns.Add(
                    lzSourceGridUseField.Rows[iSel3 - 1].Tag as LZColumnDefine);
        }

        private void combo_group4_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSel4 = combo_group4.SelectedIndex;
            panel_group4.Enabled = iSel4 > 0;
            if (iSel4 - 1 < 0) return;

            if (LZTableDefine.GroupColumns.Count > 3)
                LZTableDefine.GroupColumns[3] =
                lzSourceGridUseField.Rows[iSel4 - 1].Tag as LZColumnDefine;
            else
                LZTableDefine.GroupColumns.Add(
                    lzSourceGridUseField.Rows[iSel4 - 1].Tag as LZColumnDefine);
        }
        #endregion

        /// <summary>
        /// 打开右键菜单事件的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void conMenuBtnAdd_Opened(object sender, EventArgs e)
        {
            MenuItemCusTom.Enabled = LZTableDefine.SourceGridStyle == EnumTableStyle.DETAIL;
            MenuItemSubTable.Enabled = LZTableDefine.SourceGridStyle == EnumTableStyle.DETAIL;
        }

        #region 界面布局

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckedListBox checkedListBoxCategory;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageCategory;
        private System.Windows.Forms.TabPage tabPageField;
        private System.Windows.Forms.TabPage tabPageGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewAllField;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCalcle;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ContextMenuStrip conMenuBtnAdd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTongji;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCalc;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSubTable;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCusTom;
        private LZSourceGrid lzSourceGridUseField;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPageFormat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox combo_group1;
        private System.Windows.Forms.RadioButton radio_group1_sortdesc;
        private System.Windows.Forms.RadioButton radio_group1_sortasc;
        private System.Windows.Forms.RadioButton radio_group4_sortdesc;
        private System.Windows.Forms.RadioButton radio_group3_sortdesc;
        private System.Windows.Forms.RadioButton radio_group2_sortdesc;
        private System.Windows.Forms.RadioButton radio_group4_sortasc;
        private System.Windows.Forms.RadioButton radio_group3_sortasc;
        private System.Windows.Forms.ComboBox combo_group4;
        private System.Windows.Forms.RadioButton radio_group2_sortasc;
        private System.Windows.Forms.ComboBox combo_group3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox combo_group2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox listBox_TableAllField;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_FieldCaption;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBox_HideField;
        private System.Windows.Forms.ComboBox comboBox_Field_PointNumber;
        private System.Windows.Forms.ComboBox combo_Field_HorAlign;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_Descption;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox_TableName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel_group4;
        private System.Windows.Forms.Panel panel_group3;
        private System.Windows.Forms.Panel panel_group2;
        private System.Windows.Forms.Panel panel_group1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageField = new System.Windows.Forms.TabPage();
            this.tabPageGroup = new System.Windows.Forms.TabPage();
            this.tabPageFormat = new System.Windows.Forms.TabPage();
            this.tabPageCategory = new System.Windows.Forms.TabPage();
            this.checkedListBoxCategory = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewAllField = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.lzSourceGridUseField = new LZSourceGrid();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.conMenuBtnAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemTongji = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSubTable = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCusTom = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.combo_group1 = new System.Windows.Forms.ComboBox();
            this.combo_group2 = new System.Windows.Forms.ComboBox();
            this.combo_group3 = new System.Windows.Forms.ComboBox();
            this.combo_group4 = new System.Windows.Forms.ComboBox();
            this.panel_group1 = new System.Windows.Forms.Panel();
            this.panel_group2 = new System.Windows.Forms.Panel();
            this.panel_group3 = new System.Windows.Forms.Panel();
            this.panel_group4 = new System.Windows.Forms.Panel();
            this.radio_group1_sortasc = new System.Windows.Forms.RadioButton();
            this.radio_group1_sortdesc = new System.Windows.Forms.RadioButton();
            this.radio_group2_sortasc = new System.Windows.Forms.RadioButton();
            this.radio_group2_sortdesc = new System.Windows.Forms.RadioButton();
            this.radio_group3_sortasc = new System.Windows.Forms.RadioButton();
            this.radio_group3_sortdesc = new System.Windows.Forms.RadioButton();
            this.radio_group4_sortasc = new System.Windows.Forms.RadioButton();
            this.radio_group4_sortdesc = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.listBox_TableAllField = new System.Windows.Forms.ListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_FieldCaption = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.combo_Field_HorAlign = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_Field_PointNumber = new System.Windows.Forms.ComboBox();
            this.checkBox_HideField = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_TableName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_Descption = new System.Windows.Forms.TextBox();

            // tabControlMain
            this.tabControlMain.Controls.Add(this.tabPageField);
            this.tabControlMain.Controls.Add(this.tabPageGroup);
            this.tabControlMain.Controls.Add(this.tabPageFormat);
            this.tabControlMain.Controls.Add(this.tabPageCategory);
            this.tabControlMain.Location = new System.Drawing.Point(12, 12);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(660, 460);
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);

            // tabPageField
            this.tabPageField.Controls.Add(this.label1);
            this.tabPageField.Controls.Add(this.treeViewAllField);
            this.tabPageField.Controls.Add(this.btnAdd);
            this.tabPageField.Controls.Add(this.btnDel);
            this.tabPageField.Controls.Add(this.btnUp);
            this.tabPageField.Controls.Add(this.btnDown);
            this.tabPageField.Controls.Add(this.label2);
            this.tabPageField.Controls.Add(this.lzSourceGridUseField);
            this.tabPageField.Name = "tabPageField";
            this.tabPageField.Text = "字段";
            this.tabPageField.UseVisualStyleBackColor = true;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Text = "可用的字段：";

            // treeViewAllField
            this.treeViewAllField.CheckBoxes = true;
            this.treeViewAllField.Location = new System.Drawing.Point(6, 28);
            this.treeViewAllField.Name = "treeViewAllField";
            this.treeViewAllField.Size = new System.Drawing.Size(260, 395);
            this.treeViewAllField.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAllField_AfterCheck);

            // btnAdd
            this.btnAdd.ContextMenuStrip = this.conMenuBtnAdd;
            this.btnAdd.Location = new System.Drawing.Point(274, 40);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(48, 28);
            this.btnAdd.Text = "+";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

            // btnDel
            this.btnDel.Location = new System.Drawing.Point(274, 76);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(48, 28);
            this.btnDel.Text = "-";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);

            // btnUp
            this.btnUp.Location = new System.Drawing.Point(274, 112);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(48, 28);
            this.btnUp.Text = "↑";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);

            // btnDown
            this.btnDown.Location = new System.Drawing.Point(274, 148);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(48, 28);
            this.btnDown.Text = "↓";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(330, 8);
            this.label2.Name = "label2";
            this.label2.Text = "明细表字段（按顺序排列）：";

            // lzSourceGridUseField
            this.lzSourceGridUseField.Location = new System.Drawing.Point(330, 28);
            this.lzSourceGridUseField.Name = "lzSourceGridUseField";
            this.lzSourceGridUseField.Size = new System.Drawing.Size(316, 395);

            // conMenuBtnAdd
            this.conMenuBtnAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.MenuItemTongji,
                this.MenuItemCalc,
                this.MenuItemSubTable,
                this.MenuItemCusTom});
            this.conMenuBtnAdd.Name = "conMenuBtnAdd";
            this.conMenuBtnAdd.Opened += new System.EventHandler(this.conMenuBtnAdd_Opened);

            // MenuItemTongji
            this.MenuItemTongji.Name = "MenuItemTongji";
            this.MenuItemTongji.Text = "统计字段";
            this.MenuItemTongji.Click += new System.EventHandler(this.MenuItemTongji_Click);

            // MenuItemCalc
            this.MenuItemCalc.Name = "MenuItemCalc";
            this.MenuItemCalc.Text = "计算字段";
            this.MenuItemCalc.Click += new System.EventHandler(this.MenuItemCalc_Click);

            // MenuItemSubTable
            this.MenuItemSubTable.Name = "MenuItemSubTable";
            this.MenuItemSubTable.Text = "矩阵表格";
            this.MenuItemSubTable.Click += new System.EventHandler(this.MenuItemSubTable_Click);

            // MenuItemCusTom
            this.MenuItemCusTom.Name = "MenuItemCusTom";
            this.MenuItemCusTom.Text = "自定义字段";
            this.MenuItemCusTom.Click += new System.EventHandler(this.MenuItemCusTom_Click);

            // tabPageGroup
            this.tabPageGroup.Controls.Add(this.label3);
            this.tabPageGroup.Controls.Add(this.combo_group1);
            this.tabPageGroup.Controls.Add(this.panel_group1);
            this.tabPageGroup.Controls.Add(this.label4);
            this.tabPageGroup.Controls.Add(this.combo_group2);
            this.tabPageGroup.Controls.Add(this.panel_group2);
            this.tabPageGroup.Controls.Add(this.label5);
            this.tabPageGroup.Controls.Add(this.combo_group3);
            this.tabPageGroup.Controls.Add(this.panel_group3);
            this.tabPageGroup.Controls.Add(this.label6);
            this.tabPageGroup.Controls.Add(this.combo_group4);
            this.tabPageGroup.Controls.Add(this.panel_group4);
            this.tabPageGroup.Name = "tabPageGroup";
            this.tabPageGroup.Text = "排序/成组";
            this.tabPageGroup.UseVisualStyleBackColor = true;

            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 18);
            this.label3.Name = "label3";
            this.label3.Text = "排序方式：";

            // combo_group1
            this.combo_group1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_group1.Location = new System.Drawing.Point(90, 14);
            this.combo_group1.Name = "combo_group1";
            this.combo_group1.Size = new System.Drawing.Size(250, 20);
            this.combo_group1.SelectedIndexChanged += new System.EventHandler(this.combo_group1_SelectedIndexChanged);

            // panel_group1
            this.panel_group1.Controls.Add(this.radio_group1_sortasc);
            this.panel_group1.Controls.Add(this.radio_group1_sortdesc);
            this.panel_group1.Location = new System.Drawing.Point(350, 10);
            this.panel_group1.Name = "panel_group1";
            this.panel_group1.Size = new System.Drawing.Size(200, 28);

            // radio_group1_sortasc
            this.radio_group1_sortasc.AutoSize = true;
            this.radio_group1_sortasc.Location = new System.Drawing.Point(3, 5);
            this.radio_group1_sortasc.Name = "radio_group1_sortasc";
            this.radio_group1_sortasc.Text = "升序";

            // radio_group1_sortdesc
            this.radio_group1_sortdesc.AutoSize = true;
            this.radio_group1_sortdesc.Location = new System.Drawing.Point(80, 5);
            this.radio_group1_sortdesc.Name = "radio_group1_sortdesc";
            this.radio_group1_sortdesc.Text = "降序";

            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 58);
            this.label4.Name = "label4";
            this.label4.Text = "否则按：";

            // combo_group2
            this.combo_group2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_group2.Location = new System.Drawing.Point(90, 54);
            this.combo_group2.Name = "combo_group2";
            this.combo_group2.Size = new System.Drawing.Size(250, 20);
            this.combo_group2.SelectedIndexChanged += new System.EventHandler(this.combo_group2_SelectedIndexChanged);

            // panel_group2
            this.panel_group2.Controls.Add(this.radio_group2_sortasc);
            this.panel_group2.Controls.Add(this.radio_group2_sortdesc);
            this.panel_group2.Location = new System.Drawing.Point(350, 50);
            this.panel_group2.Name = "panel_group2";
            this.panel_group2.Size = new System.Drawing.Size(200, 28);

            // radio_group2_sortasc
            this.radio_group2_sortasc.AutoSize = true;
            this.radio_group2_sortasc.Location = new System.Drawing.Point(3, 5);
            this.radio_group2_sortasc.Name = "radio_group2_sortasc";
            this.radio_group2_sortasc.Text = "升序";

            // radio_group2_sortdesc
            this.radio_group2_sortdesc.AutoSize = true;
            this.radio_group2_sortdesc.Location = new System.Drawing.Point(80, 5);
            this.radio_group2_sortdesc.Name = "radio_group2_sortdesc";
            this.radio_group2_sortdesc.Text = "降序";

            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 98);
            this.label5.Name = "label5";
            this.label5.Text = "否则按：";

            // combo_group3
            this.combo_group3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_group3.Location = new System.Drawing.Point(90, 94);
            this.combo_group3.Name = "combo_group3";
            this.combo_group3.Size = new System.Drawing.Size(250, 20);
            this.combo_group3.SelectedIndexChanged += new System.EventHandler(this.combo_group3_SelectedIndexChanged);

            // panel_group3
            this.panel_group3.Controls.Add(this.radio_group3_sortasc);
            this.panel_group3.Controls.Add(this.radio_group3_sortdesc);
            this.panel_group3.Location = new System.Drawing.Point(350, 90);
            this.panel_group3.Name = "panel_group3";
            this.panel_group3.Size = new System.Drawing.Size(200, 28);

            // radio_group3_sortasc
            this.radio_group3_sortasc.AutoSize = true;
            this.radio_group3_sortasc.Location = new System.Drawing.Point(3, 5);
            this.radio_group3_sortasc.Name = "radio_group3_sortasc";
            this.radio_group3_sortasc.Text = "升序";

            // radio_group3_sortdesc
            this.radio_group3_sortdesc.AutoSize = true;
            this.radio_group3_sortdesc.Location = new System.Drawing.Point(80, 5);
            this.radio_group3_sortdesc.Name = "radio_group3_sortdesc";
            this.radio_group3_sortdesc.Text = "降序";

            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 138);
            this.label6.Name = "label6";
            this.label6.Text = "否则按：";

            // combo_group4
            this.combo_group4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_group4.Location = new System.Drawing.Point(90, 134);
            this.combo_group4.Name = "combo_group4";
            this.combo_group4.Size = new System.Drawing.Size(250, 20);
            this.combo_group4.SelectedIndexChanged += new System.EventHandler(this.combo_group4_SelectedIndexChanged);

            // panel_group4
            this.panel_group4.Controls.Add(this.radio_group4_sortasc);
            this.panel_group4.Controls.Add(this.radio_group4_sortdesc);
            this.panel_group4.Location = new System.Drawing.Point(350, 130);
            this.panel_group4.Name = "panel_group4";
            this.panel_group4.Size = new System.Drawing.Size(200, 28);

            // radio_group4_sortasc
            this.radio_group4_sortasc.AutoSize = true;
            this.radio_group4_sortasc.Location = new System.Drawing.Point(3, 5);
            this.radio_group4_sortasc.Name = "radio_group4_sortasc";
            this.radio_group4_sortasc.Text = "升序";

            // radio_group4_sortdesc
            this.radio_group4_sortdesc.AutoSize = true;
            this.radio_group4_sortdesc.Location = new System.Drawing.Point(80, 5);
            this.radio_group4_sortdesc.Name = "radio_group4_sortdesc";
            this.radio_group4_sortdesc.Text = "降序";

            // tabPageFormat
            this.tabPageFormat.Controls.Add(this.label7);
            this.tabPageFormat.Controls.Add(this.listBox_TableAllField);
            this.tabPageFormat.Controls.Add(this.label8);
            this.tabPageFormat.Controls.Add(this.textBox_FieldCaption);
            this.tabPageFormat.Controls.Add(this.label9);
            this.tabPageFormat.Controls.Add(this.combo_Field_HorAlign);
            this.tabPageFormat.Controls.Add(this.label10);
            this.tabPageFormat.Controls.Add(this.comboBox_Field_PointNumber);
            this.tabPageFormat.Controls.Add(this.checkBox_HideField);
            this.tabPageFormat.Controls.Add(this.label11);
            this.tabPageFormat.Controls.Add(this.textBox_TableName);
            this.tabPageFormat.Controls.Add(this.label12);
            this.tabPageFormat.Controls.Add(this.textBox_Descption);
            this.tabPageFormat.Name = "tabPageFormat";
            this.tabPageFormat.Text = "格式";
            this.tabPageFormat.UseVisualStyleBackColor = true;

            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Text = "字段：";

            // listBox_TableAllField
            this.listBox_TableAllField.Location = new System.Drawing.Point(10, 30);
            this.listBox_TableAllField.Name = "listBox_TableAllField";
            this.listBox_TableAllField.Size = new System.Drawing.Size(200, 390);
            this.listBox_TableAllField.SelectedIndexChanged += new System.EventHandler(this.listBox_TableAllField_SelectedIndexChanged);

            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(230, 33);
            this.label8.Name = "label8";
            this.label8.Text = "标题：";

            // textBox_FieldCaption
            this.textBox_FieldCaption.Location = new System.Drawing.Point(310, 30);
            this.textBox_FieldCaption.Name = "textBox_FieldCaption";
            this.textBox_FieldCaption.Size = new System.Drawing.Size(300, 21);
            this.textBox_FieldCaption.TextChanged += new System.EventHandler(this.textBox_FieldCaption_TextChanged);

            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(230, 68);
            this.label9.Name = "label9";
            this.label9.Text = "水平对齐：";

            // combo_Field_HorAlign
            this.combo_Field_HorAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_Field_HorAlign.Location = new System.Drawing.Point(310, 65);
            this.combo_Field_HorAlign.Name = "combo_Field_HorAlign";
            this.combo_Field_HorAlign.Size = new System.Drawing.Size(300, 20);
            this.combo_Field_HorAlign.SelectedIndexChanged += new System.EventHandler(this.combo_Field_HorAlign_SelectedIndexChanged);

            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(230, 103);
            this.label10.Name = "label10";
            this.label10.Text = "小数位数：";

            // comboBox_Field_PointNumber
            this.comboBox_Field_PointNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Field_PointNumber.Location = new System.Drawing.Point(310, 100);
            this.comboBox_Field_PointNumber.Name = "comboBox_Field_PointNumber";
            this.comboBox_Field_PointNumber.Size = new System.Drawing.Size(300, 20);
            this.comboBox_Field_PointNumber.SelectedIndexChanged += new System.EventHandler(this.comboBox_Field_PointNumber_SelectedIndexChanged);

            // checkBox_HideField
            this.checkBox_HideField.AutoSize = true;
            this.checkBox_HideField.Location = new System.Drawing.Point(230, 138);
            this.checkBox_HideField.Name = "checkBox_HideField";
            this.checkBox_HideField.Text = "隐藏字段";
            this.checkBox_HideField.CheckedChanged += new System.EventHandler(this.checkBox_HideField_CheckedChanged);

            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(230, 188);
            this.label11.Name = "label11";
            this.label11.Text = "表格名称：";

            // textBox_TableName
            this.textBox_TableName.Location = new System.Drawing.Point(310, 185);
            this.textBox_TableName.Name = "textBox_TableName";
            this.textBox_TableName.Size = new System.Drawing.Size(300, 21);
            this.textBox_TableName.TextChanged += new System.EventHandler(this.textBox_TableName_TextChanged);

            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(230, 223);
            this.label12.Name = "label12";
            this.label12.Text = "描述：";

            // textBox_Descption
            this.textBox_Descption.Location = new System.Drawing.Point(310, 220);
            this.textBox_Descption.Multiline = true;
            this.textBox_Descption.Name = "textBox_Descption";
            this.textBox_Descption.Size = new System.Drawing.Size(300, 80);
            this.textBox_Descption.TextChanged += new System.EventHandler(this.textBox_Descption_TextChanged);

            // tabPageCategory
            this.tabPageCategory.Controls.Add(this.checkedListBoxCategory);
            this.tabPageCategory.Name = "tabPageCategory";
            this.tabPageCategory.Text = "类别";
            this.tabPageCategory.UseVisualStyleBackColor = true;

            // checkedListBoxCategory
            this.checkedListBoxCategory.CheckOnClick = true;
            this.checkedListBoxCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxCategory.Name = "checkedListBoxCategory";
            this.checkedListBoxCategory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxCategory_MouseClick);

            // btnOK
            this.btnOK.Location = new System.Drawing.Point(496, 485);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            // btnCalcle
            this.btnCalcle.Location = new System.Drawing.Point(592, 485);
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.Size = new System.Drawing.Size(80, 28);
            this.btnCalcle.Text = "取消";
            this.btnCalcle.Click += new System.EventHandler(this.btnCalcle_Click);

            // FormTableDefine
            this.ClientSize = new System.Drawing.Size(684, 525);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCalcle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTableDefine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "明细表定义";
            this.Load += new System.EventHandler(this.FormTableDefine_Load);
        }

        #endregion
    }
}
