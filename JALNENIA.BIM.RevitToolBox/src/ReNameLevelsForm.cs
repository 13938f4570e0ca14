/*
 * A dialog that lists levels with check boxes and builds new names for the checked ones. On Load,
 * the list is filled from the LzLevel list given to the constructor: one row per level, holding a
 * key, the current name and a second copy of it. btnPreview_Click writes generated names into the
 * first copy, following either a Chinese-numeral rule (prefix, numeral, start letter, suffix) or a
 * number rule. Callers then read SelectLevels, which matches rows back to levels by key and
 * renames them, or SelectLzLevels, which matches by value and only sets PreviewName.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 重命名楼层表单窗口
    /// </summary>
    public class ReNameLevelsForm : RevitToolFormBase
    {
        /// <summary>
        /// 存储数字向量
        /// </summary>
        private List<int> LableNameNum = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        
        /// <summary>
        /// 存储中文向量
        /// </summary>
        private string[] LableNameWord = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        
        /// <summary>
        /// 楼层集合
        /// </summary>
        private List<LzLevel> m_lzLevels;

        /// <summary>
        /// 前缀名
        /// </summary>
        private string m_prefixionName;
        
        /// <summary>
        /// 后缀名
        /// </summary>
        private string m_postfixName;
        
        /// <summary>
        /// 起始名
        /// </summary>
        private string m_startName;

        /// <summary>
        /// 楼层数
        /// </summary>
        private int m_levelCount = 0;

        /// <summary>
        /// 控制验证类
        /// </summary>
        private ControlValidator m_validator;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvwLevels;
        private System.Windows.Forms.Button btnAllSelct;
        private System.Windows.Forms.Button btnNoSelccts;
        private System.Windows.Forms.Label lbPrefixion;
        private System.Windows.Forms.Label lbPostfix;
        private System.Windows.Forms.Label lbStartLable;
        private System.Windows.Forms.TextBox tbPrefixion;
        private System.Windows.Forms.TextBox tbPostfix;
        private System.Windows.Forms.ComboBox cmbStartLable;
        private System.Windows.Forms.GroupBox grpNameType;
        private System.Windows.Forms.RadioButton radChinese;
        private System.Windows.Forms.RadioButton radNumber;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox grpNameRule;
        private System.Windows.Forms.CheckBox chkReName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox ckbAddLevelValue;

        /// <summary>
        /// 获取增加楼层高度的标志位
        /// </summary>
        public bool IsAddLevelValue
        {
            get
            {
                return ckbAddLevelValue.Checked;
            }
        }

        /// <summary>
        /// 获取选择的标高集合
        /// </summary>
        public List<LzLevel> SelectLevels
        {
            get
            {
                // Rows come in reverse check order. Each is matched to the LzLevel whose ItemKey
                // equals column 1, gets column 2 as its PreviewName, and has its Revit Level
                // renamed at once through ReNameLevel, so just reading this property renames
                // levels. A row with no match gives a null entry.
                return GetChkItemAndReverse(lvwLevels.CheckedItems).Select(item => 
                {
                    foreach (var lzlevel in this.m_lzLevels)
                    {
                        if (item.SubItems[1].Text == ItemKey(lzlevel))
                        {
                            lzlevel.PreviewName = item.SubItems[2].Text;
                            lzlevel.ReNameLevel();
                            return lzlevel;
                        }
                    }

                    return null;
                }).ToList();
            }
        }

        /// <summary>
        /// 获取选择的标高集合
        /// </summary>
        public List<LzLevel> SelectLzLevels
        {
            get
            {
                return GetChkItemAndReverse(lvwLevels.CheckedItems).Select(item => 
                {
                    foreach (var lzlevel in this.m_lzLevels)
                    {
                        // Parses column 1 as a number and compares it exactly with Value, so it
                        // matches rows keyed by a level value. A row keyed by an element id
                        // matches only if that id equals some Value.
                        if (Convert.ToDouble(item.SubItems[1].Text) == lzlevel.Value)
                        {
                            lzlevel.PreviewName = item.SubItems[2].Text;
                            return lzlevel;
                        }
                    }

                    return null;
                }).ToList();
            }
        }

        /// <summary>
        /// 获取是否重命名视图的标志位
        /// </summary>
        public bool IsReNameView
        {
            get
            {
                return chkReName.Checked;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReNameLevelsForm"/> class.
        /// </summary>
        public ReNameLevelsForm()
        {
            // This runs before any rows exist, because rows are added on Load, so PreviewLevelName
            // changes nothing at this point.
            InitializeComponent();
            InitializeLvwLevels();
            InitializeCmbLable();
            PreviewLevelName();
            this.cmbStartLable.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            m_validator = new ControlValidator(this);
            this.SizeGripStyle = SizeGripStyle.Hide;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReNameLevelsForm"/> class.
        /// </summary>
        /// <param name="levels">标高集合</param>
        public ReNameLevelsForm(List<LzLevel> levels)
            : this()
        {
            // Load reads m_lzLevels.Count, so the list must be given here before the form is
            // shown; the parameterless constructor leaves it null.
            this.m_lzLevels = levels;
            this.m_validator = new ControlValidator(this);
        }

        /// <summary>
        /// ListView控件初始化
        /// </summary>
        private void InitializeLvwLevels()
        {
            this.lvwLevels.SmallImageList = ResourceManager.Instance.SelectedImgList;
            this.lvwLevels.Font = new System.Drawing.Font("微软雅黑", 9, System.Drawing.GraphicsUnit.Point);
        }

        /// <summary>
        /// 初始化前缀字母Combox选项
        /// </summary>
        private void InitializeCmbLable()
        {
            // Fills A to Z and selects A, the default start letter for the Chinese rule.
            foreach (char ch in "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray())
            {
                this.cmbStartLable.Items.Add(Convert.ToString(ch));
            }

            this.cmbStartLable.SelectedIndex = 0;
        }

        /// <summary>
        /// 根据当前的重命名规则显示预览到LisView中
        /// </summary>
        private void PreviewLevelName()
        {
            GetChkItemAndReverse(this.lvwLevels.CheckedItems).ForEach(item =>
            {
                int index = lvwLevels.Items.IndexOf(item);
                // The numeral is chosen by the row's position in the whole list, not among checked
                // rows: row 2 with start A and no prefix or suffix gives 三A层. Rows past the tenth
                // have no numeral and send the index out of range.
                lvwLevels.Items[index].SubItems[2].Text = string.Format("{0}{1}{2}{3}层", m_prefixionName, LableNameWord[index], m_startName, m_postfixName);
            });
        }

        /// <summary>
        /// 获取前缀名
        /// </summary>
        /// <returns>
        /// 返回前缀名
        /// </returns>
        public string GetPrefixionName()
        {
            return this.m_prefixionName;
        }

        /// <summary>
        /// 获取后缀名
        /// </summary>
        /// <returns>
        /// 返回后缀名
        /// </returns>
        public string GetPostfixName()
        {
            return this.m_postfixName;
        }

        /// <summary>
        /// 获取起始名
        /// </summary>
        /// <returns>
        /// 返回起始名
        /// </returns>
        public string GetStartName()
        {
            return this.m_startName;
        }

        /// <summary>
        /// 获取并反向选中的项
        /// </summary>
        /// <param name="items">项</param>
        /// <returns>已选中的项</returns>
        private List<ListViewItem> GetChkItemAndReverse(ListView.CheckedListViewItemCollection items)
        {
            var collection = new List<ListViewItem>();
            foreach (ListViewItem item in items)
            {
                if (item.Checked)
                {
                    var ColItem = item;
                    collection.Add(ColItem);
                }
            }

            // Reversed, so the last checked row comes first: rows 0, 2 and 5 checked give 5, 2, 0.
            collection.Reverse();
            return collection;
        }

        /// <summary>
        /// 获取未选中项的名字
        /// </summary>
        /// <param name="items">项</param>
        /// <returns>返回未选中项名字</returns>
        private List<string> GetNoCheckedNames(List<ListViewItem> items)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem item in items)
            {
                if (item.Checked)
                {
                    continue;
                }

                // Collects column 2, the working name, of each row left unchecked.
                names.Add(item.SubItems[2].Text);
            }

            return names;
        }

        /// <summary>
        /// 获取全部的名字
        /// </summary>
        /// <returns>返回项的全部的名字</returns>
        private List<string> GetAllNames()
        {
            List<string> names = new List<string>();
            this.lvwLevels.Items.GetItemsForeach(item =>
            {
                names.Add(item.SubItems[2].Text);
            });

            return names;
        }

        /// <summary>
        /// SetVisible
        /// </summary>
        public void SetVisible()
        {
            // The rule controls are shown only in Chinese mode; the preview button is always
            // shown.
            this.tbPrefixion.Visible = this.tbPostfix.Visible = this.cmbStartLable.Visible = this.lbPostfix.Visible = this.lbPrefixion.Visible = this.lbStartLable.Visible = this.grpNameRule.Visible = this.radChinese.Checked;
            this.btnPreview.Visible = true;
        }

        /// <summary>
        /// ReNameLevelsForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ReNameLevelsForm_Load(object sender, EventArgs e)
        {
            if (this.m_lzLevels.Count == 0)
            {
                // An empty level list is reported through the validator, and the loop below then
                // adds no rows.
                this.m_validator.Add(this.lvwLevels, ControlValidationLevel.Error, "请确保项目中存在标高");
            }

            this.m_lzLevels.ForEach(level =>
            {
                var item = new ListViewItem(string.Empty);
                // A wrapper made from a level value (the storey table's) shows that value, which
                // SelectLzLevels matches.
                item.SubItems.Add(ItemKey(level));
                // Column 2 is the working name that preview overwrites; column 3 keeps the
                // original name.
                item.SubItems.Add(level.Name);
                item.SubItems.Add(level.Name);
                this.lvwLevels.Items.Add(item);
            });

            // Number mode builds names from this count minus one.
            m_levelCount = m_lzLevels.Count;
        }

        /// <summary>
        /// 列表中一项的标识：标高的元素id；由标高值建立的（标高表中的）标高为其标高值
        /// </summary>
        private static string ItemKey(LzLevel level)
        {
            return level.Level != null ? level.Level.Id.IntegerValue.ToString() : level.Value.ToString();
        }

        /// <summary>
        /// 选择或取消
        /// </summary>
        /// <param name="isAllSelect">是否全选</param>
        private void SelectOrCancleItem(bool isAllSelect)
        {
            if (isAllSelect)
            {
                this.lvwLevels.SelectAll();
            }
            else
            {
                this.lvwLevels.DeSelectAll();
            }

            this.lvwLevels.Focus();
        }

        /// <summary>
        /// btnAllSelct_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnAllSelct_Click(object sender, EventArgs e)
        {
            SelectOrCancleItem(true);
        }

        /// <summary>
        /// btnNoSelccts_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnNoSelccts_Click(object sender, EventArgs e)
        {
            SelectOrCancleItem(false);
        }

        /// <summary>
        /// btnPreview_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Reading SelectLevels here also renames every checked level. When nothing is checked,
            // every row is checked and scrolled into view before names are built.
            if (SelectLevels.Count == 0)
            {
                for (int i = 0; i < lvwLevels.Items.Count; i++)
                {
                    lvwLevels.Items[i].Checked = true;
                    lvwLevels.Items[i].EnsureVisible();
                }
            }

            this.lvwLevels.Focus();
            // Number mode clears prefix and suffix and ignores the combo box: with 4 levels, start
            // is 3.
            m_prefixionName = this.radNumber.Checked ? "" : tbPrefixion.Text.Trim();
            m_postfixName = this.radNumber.Checked ? "" : tbPostfix.Text.Trim();
            m_startName = this.radNumber.Checked ? (m_levelCount - 1).ToString() : cmbStartLable.Text;
            // Names are given in reverse check order, so the last checked row gets i = 0.
            List<ListViewItem> list = GetChkItemAndReverse(this.lvwLevels.CheckedItems);
            for (int i = 0; i < list.Count; i++)
            {
                string name = "";
                if (radNumber.Checked)
                {
                    // Number mode gives every row the same number and adds 层 only to the first:
                    // with 4 levels, the rows get 3层, 3, 3, 3.
                    name = string.Format("{0}{1}{2}{3}", m_prefixionName, m_startName, m_postfixName, (i + 1 == 1) ? "层" : "");
                }
                else
                {
                    // Chinese mode indexes LableNameWord by position in the reversed list: prefix
                    // B, start A and i = 1 give B二A. More than ten checked rows run past the
                    // array.
                    name = string.Format("{0}{1}{2}{3}", m_prefixionName, LableNameWord[i], m_startName, m_postfixName);
                }

                list[i].SubItems[2].Text = name;
            }
        }

        /// <summary>
        /// radNumber_CheckedChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void radNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (radChinese.Checked)
            {
                lbPrefixion.Visible = lbStartLable.Visible = lbPostfix.Visible = tbPrefixion.Visible = cmbStartLable.Visible = tbPostfix.Visible = grpNameRule.Visible = radChinese.Checked;
            }
            else
            {
                lbPrefixion.Visible = lbStartLable.Visible = lbPostfix.Visible = tbPrefixion.Visible = cmbStartLable.Visible = tbPostfix.Visible = grpNameRule.Visible = radNumber.Checked;
            }
        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// lvwLevels_ItemChecked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void lvwLevels_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Toggling a check box clears the selection and focus, so checking a row does not
            // leave it highlighted.
            this.lvwLevels.SelectedItems.Clear();
            this.lvwLevels.FocusedItem = null;
        }

        /// <summary>
        /// lvwLevels_AfterLabelEdit
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void lvwLevels_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            List<string> stlist = GetAllNames();
            bool isOK = ra();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvwLevels = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnAllSelct = new System.Windows.Forms.Button();
            this.btnNoSelccts = new System.Windows.Forms.Button();
            this.grpNameType = new System.Windows.Forms.GroupBox();
            this.radChinese = new System.Windows.Forms.RadioButton();
            this.radNumber = new System.Windows.Forms.RadioButton();
            this.grpNameRule = new System.Windows.Forms.GroupBox();
            this.lbPrefixion = new System.Windows.Forms.Label();
            this.tbPrefixion = new System.Windows.Forms.TextBox();
            this.lbStartLable = new System.Windows.Forms.Label();
            this.cmbStartLable = new System.Windows.Forms.ComboBox();
            this.lbPostfix = new System.Windows.Forms.Label();
            this.tbPostfix = new System.Windows.Forms.TextBox();
            this.chkReName = new System.Windows.Forms.CheckBox();
            this.ckbAddLevelValue = new System.Windows.Forms.CheckBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpNameType.SuspendLayout();
            this.grpNameRule.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwLevels
            // 
            this.lvwLevels.CheckBoxes = true;
            this.lvwLevels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.lvwLevels.FullRowSelect = true;
            this.lvwLevels.HideSelection = false;
            this.lvwLevels.LabelEdit = true;
            this.lvwLevels.Location = new System.Drawing.Point(12, 12);
            this.lvwLevels.Name = "lvwLevels";
            this.lvwLevels.Size = new System.Drawing.Size(260, 300);
            this.lvwLevels.TabIndex = 0;
            this.lvwLevels.UseCompatibleStateImageBehavior = false;
            this.lvwLevels.View = System.Windows.Forms.View.Details;
            this.lvwLevels.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvwLevels_AfterLabelEdit);
            this.lvwLevels.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwLevels_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "选择";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "标高";
            this.columnHeader2.Width = 200;
            // 
            // btnAllSelct
            // 
            this.btnAllSelct.Location = new System.Drawing.Point(290, 12);
            this.btnAllSelct.Name = "btnAllSelct";
            this.btnAllSelct.Size = new System.Drawing.Size(75, 25);
            this.btnAllSelct.TabIndex = 1;
            this.btnAllSelct.Text = "全选";
            this.btnAllSelct.UseVisualStyleBackColor = true;
            this.btnAllSelct.Click += new System.EventHandler(this.btnAllSelct_Click);
            // 
            // btnNoSelccts
            // 
            this.btnNoSelccts.Location = new System.Drawing.Point(375, 12);
            this.btnNoSelccts.Name = "btnNoSelccts";
            this.btnNoSelccts.Size = new System.Drawing.Size(75, 25);
            this.btnNoSelccts.TabIndex = 2;
            this.btnNoSelccts.Text = "全不选";
            this.btnNoSelccts.UseVisualStyleBackColor = true;
            this.btnNoSelccts.Click += new System.EventHandler(this.btnNoSelccts_Click);
            // 
            // grpNameType
            // 
            this.grpNameType.Controls.Add(this.radChinese);
            this.grpNameType.Controls.Add(this.radNumber);
            this.grpNameType.Location = new System.Drawing.Point(290, 45);
            this.grpNameType.Name = "grpNameType";
            this.grpNameType.Size = new System.Drawing.Size(170, 75);
            this.grpNameType.TabIndex = 3;
            this.grpNameType.TabStop = false;
            this.grpNameType.Text = "命名方式";
            // 
            // radChinese
            // 
            this.radChinese.AutoSize = true;
            this.radChinese.Checked = true;
            this.radChinese.Location = new System.Drawing.Point(15, 22);
            this.radChinese.Name = "radChinese";
            this.radChinese.Size = new System.Drawing.Size(71, 16);
            this.radChinese.TabIndex = 0;
            this.radChinese.TabStop = true;
            this.radChinese.Text = "中文命名";
            this.radChinese.UseVisualStyleBackColor = true;
            this.radChinese.CheckedChanged += new System.EventHandler(this.radNumber_CheckedChanged);
            // 
            // radNumber
            // 
            this.radNumber.AutoSize = true;
            this.radNumber.Location = new System.Drawing.Point(15, 47);
            this.radNumber.Name = "radNumber";
            this.radNumber.Size = new System.Drawing.Size(71, 16);
            this.radNumber.TabIndex = 1;
            this.radNumber.Text = "数字命名";
            this.radNumber.UseVisualStyleBackColor = true;
            this.radNumber.CheckedChanged += new System.EventHandler(this.radNumber_CheckedChanged);
            // 
            // grpNameRule
            // 
            this.grpNameRule.Controls.Add(this.lbPrefixion);
            this.grpNameRule.Controls.Add(this.tbPrefixion);
            this.grpNameRule.Controls.Add(this.lbStartLable);
            this.grpNameRule.Controls.Add(this.cmbStartLable);
            this.grpNameRule.Controls.Add(this.lbPostfix);
            this.grpNameRule.Controls.Add(this.tbPostfix);
            this.grpNameRule.Location = new System.Drawing.Point(290, 130);
            this.grpNameRule.Name = "grpNameRule";
            this.grpNameRule.Size = new System.Drawing.Size(170, 110);
            this.grpNameRule.TabIndex = 4;
            this.grpNameRule.TabStop = false;
            this.grpNameRule.Text = "命名规则";
            // 
            // lbPrefixion
            // 
            this.lbPrefixion.AutoSize = true;
            this.lbPrefixion.Location = new System.Drawing.Point(10, 25);
            this.lbPrefixion.Name = "lbPrefixion";
            this.lbPrefixion.Size = new System.Drawing.Size(35, 12);
            this.lbPrefixion.TabIndex = 0;
            this.lbPrefixion.Text = "前缀:";
            // 
            // tbPrefixion
            // 
            this.tbPrefixion.Location = new System.Drawing.Point(60, 22);
            this.tbPrefixion.Name = "tbPrefixion";
            this.tbPrefixion.Size = new System.Drawing.Size(95, 21);
            this.tbPrefixion.TabIndex = 1;
            // 
            // lbStartLable
            // 
            this.lbStartLable.AutoSize = true;
            this.lbStartLable.Location = new System.Drawing.Point(10, 52);
            this.lbStartLable.Name = "lbStartLable";
            this.lbStartLable.Size = new System.Drawing.Size(35, 12);
            this.lbStartLable.TabIndex = 2;
            this.lbStartLable.Text = "起始:";
            // 
            // cmbStartLable
            // 
            this.cmbStartLable.FormattingEnabled = true;
            this.cmbStartLable.Location = new System.Drawing.Point(60, 49);
            this.cmbStartLable.Name = "cmbStartLable";
            this.cmbStartLable.Size = new System.Drawing.Size(95, 20);
            this.cmbStartLable.TabIndex = 3;
            // 
            // lbPostfix
            // 
            this.lbPostfix.AutoSize = true;
            this.lbPostfix.Location = new System.Drawing.Point(10, 79);
            this.lbPostfix.Name = "lbPostfix";
            this.lbPostfix.Size = new System.Drawing.Size(35, 12);
            this.lbPostfix.TabIndex = 4;
            this.lbPostfix.Text = "后缀:";
            // 
            // tbPostfix
            // 
            this.tbPostfix.Location = new System.Drawing.Point(60, 76);
            this.tbPostfix.Name = "tbPostfix";
            this.tbPostfix.Size = new System.Drawing.Size(95, 21);
            this.tbPostfix.TabIndex = 5;
            // 
            // chkReName
            // 
            this.chkReName.AutoSize = true;
            this.chkReName.Location = new System.Drawing.Point(290, 250);
            this.chkReName.Name = "chkReName";
            this.chkReName.Size = new System.Drawing.Size(108, 16);
            this.chkReName.TabIndex = 5;
            this.chkReName.Text = "同时重命名视图";
            this.chkReName.UseVisualStyleBackColor = true;
            // 
            // ckbAddLevelValue
            // 
            this.ckbAddLevelValue.AutoSize = true;
            this.ckbAddLevelValue.Location = new System.Drawing.Point(290, 275);
            this.ckbAddLevelValue.Name = "ckbAddLevelValue";
            this.ckbAddLevelValue.Size = new System.Drawing.Size(108, 16);
            this.ckbAddLevelValue.TabIndex = 6;
            this.ckbAddLevelValue.Text = "附加标高值";
            this.ckbAddLevelValue.UseVisualStyleBackColor = true;
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(205, 325);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 25);
            this.btnPreview.TabIndex = 7;
            this.btnPreview.Text = "预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(290, 325);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(375, 325);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ReNameLevelsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 362);
            this.Controls.Add(this.lvwLevels);
            this.Controls.Add(this.btnAllSelct);
            this.Controls.Add(this.btnNoSelccts);
            this.Controls.Add(this.grpNameType);
            this.Controls.Add(this.grpNameRule);
            this.Controls.Add(this.chkReName);
            this.Controls.Add(this.ckbAddLevelValue);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReNameLevelsForm";
            this.Text = "标高重命名";
            this.Load += new System.EventHandler(this.ReNameLevelsForm_Load);
            this.grpNameType.ResumeLayout(false);
            this.grpNameType.PerformLayout();
            this.grpNameRule.ResumeLayout(false);
            this.grpNameRule.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 校验重命名结果
        /// </summary>
        /// <returns>返回是否通过校验</returns>
        private bool ra()
        {
            return true;
        }
    }
}
