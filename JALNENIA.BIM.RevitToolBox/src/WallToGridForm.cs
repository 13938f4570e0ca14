/*
 * Collects the settings for numbering new grids: the starting horizontal and vertical labels, the
 * left-right and bottom-up directions, and a grid type. The constructor fills the label boxes,
 * keeps the list of names already in use and preselects the first direction in each combo.
 * SetGridType must then fill the type combo from a document before GridType is read. Clicking OK
 * runs the duplicate-name check and closes the dialog with OK only when neither trimmed label is
 * taken; otherwise it shows a message and the dialog stays open. The caller reads the results
 * through the read-only properties.
 */
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPLAT.RevitExtDB;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JALNENIA.BIMPLAT.RevitExtUI;

namespace JALNENIA.BIM.RevitToolBox
{
    public class WallToGridForm : RevitToolFormBase
    {
        /// <summary>
        /// Grid names already used. CheckLevelNameAlreadyExit compares the typed labels against
        /// this list.
        /// </summary>
        List<string> m_AllGridLabs;  //已用轴网名
        private ControlValidator m_validatorTB;   //与编辑框绑定的错误提示
        /// <summary>
        /// Only stored here and handed back through ModalLessEvent. The form itself never raises or
        /// reads it.
        /// </summary>
        private RevitModalLessEvent m_modalLessEvent;

        /// <summary>
        /// 与编辑框绑定的错误提示
        /// </summary>
        public ControlValidator ValidatorTB
        {
            get
            {
                return m_validatorTB;
            }
            // The constructor writes the field directly, so code outside the form can read the
            // validator but never replace it.
            private set
            {
                m_validatorTB = value;
            }
        }

        /// <summary>
        /// 横轴位
        /// </summary>
        public string HorGridLab
        {
            // Trimmed, so leading and trailing spaces in the box are ignored here and in the
            // duplicate check.
            get
            {
                return txtHorLable.Text.Trim();
            }
        }

        /// <summary>
        /// 纵轴号
        /// </summary>
        public string VerGridLab
        {
            get
            {
                // Trimmed the same way as HorGridLab, so it matches the string the duplicate check
                // compared.
                return txtVerLable.Text.Trim();
            }
        }

        /// <summary>
        /// 是否从左向右标轴网，默认为true
        /// </summary>
        public bool IsLeftRight
        {
            get
            {
                // Index 0 means left to right. Index 1, or no selection (-1), gives false.
                return cmbLeftRight.SelectedIndex == 0 ? true : false;
            }
        }

        /// <summary>
        /// 是否从下往上标轴网，默认为true
        /// </summary>
        public bool IsDownUp
        {
            get
            {
                // Index 0 means bottom to top. Index 1, or no selection (-1), gives false.
                return cmbUpDown.SelectedIndex == 0 ? true : false;
            }
        }

        /// <summary>
        /// 轴号类型
        /// </summary>
        public GridType GridType
        {
            get
            {
                // Assumes the combo's selected value is a GridType, as filled by SetGridType. Call
                // SetGridType before reading this.
                return (Autodesk.Revit.DB.GridType)this.autoCMBGridType.SelectedValue;
            }
        }

        public RevitModalLessEvent ModalLessEvent
        {
            get
            {
                return this.m_modalLessEvent;
            }
            set
            {
                this.m_modalLessEvent = value;
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public WallToGridForm(string horGridLab, string verGridLab, List<string> allGridLabs)
        {
            // The controls must exist before the initial labels are written into them.
            InitializeComponent();

            // The caller's labels are shown for editing. HorGridLab, VerGridLab and the duplicate
            // check all read the boxes back, not these arguments.
            this.txtHorLable.Text = horGridLab;
            this.txtVerLable.Text = verGridLab;
            // Kept by reference, so names the caller adds to the list later are still checked. A
            // null list makes the OK click throw.
            this.m_AllGridLabs = allGridLabs;
            // Selecting index 0 in both combos makes IsLeftRight and IsDownUp start as true.
            this.cmbLeftRight.SelectedIndex = 0;
            this.cmbUpDown.SelectedIndex = 0;

            // The validator is bound to both label boxes. Its error hints apply to those two
            // controls.
            m_validatorTB = new ControlValidator();
            m_validatorTB.AddTextBox(txtHorLable);
            m_validatorTB.AddTextBox(txtVerLable);
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WallToGridForm_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 根据选择的轴网类型进行ComboBox增删
        /// </summary>
        /// <param name="doc"></param>
        public void SetGridType(Document doc)
        {
            // If the document holds no grid types, this list stays empty and the combo gets no
            // items.
            List<GridType> allGridType = new List<GridType>();

            // 通过Collector获取所有轴网类型
            Autodesk.Revit.DB.FilteredElementCollector gridtypes = JALNENIA.BIMPLAT.RevitExtDB.DBUtil.GetElementsOfClass(doc, typeof(GridType));
            // Every grid type in the document becomes a combo item, listed in collector order.
            foreach (Element et in gridtypes)
            {
                // The is test keeps the as cast below from adding null.
                if (et is GridType)
                {
                    allGridType.Add(et as GridType);
                }
            }

            // The items are shown by their "GridTypeName" member.
            this.autoCMBGridType.SetItem(allGridType, "GridTypeName");
        }

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // On a clash, DialogResult is reset to None so the dialog stays open and the user can
            // change the label.
            if (!CheckLevelNameAlreadyExit())
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // Setting DialogResult closes the dialog when it is shown modally, and returns OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WallToGridForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 检查输入的轴网名是否已经存在，不存在返回true，存在返回false
        /// </summary>
        /// <returns></returns>
        private bool CheckLevelNameAlreadyExit()
        {
            // Returns true only when neither label is in m_AllGridLabs. The horizontal label is
            // checked first, so only the first clash is reported. Matching is exact and
            // case-sensitive after trimming.
            bool bReturn = false;
            if (this.m_AllGridLabs.Contains(this.txtHorLable.Text.Trim()))
            {
                MessageBox.Show("您输入的横轴网 " + this.txtHorLable.Text.Trim() + " 已经存在，请确认！");
                return bReturn;
            }

            // Reached only when the horizontal label is free. For example, with existing names A
            // and 1 and inputs B and 1, the first check passes and this one fails.
            if (this.m_AllGridLabs.Contains(this.txtVerLable.Text.Trim()))
            {
                MessageBox.Show("您输入的纵轴网 " + this.txtVerLable.Text.Trim() + " 已经存在，请确认！");
                return bReturn;
            }

            return true;
        }

        /// <summary>
        /// 检查是否存在多属性轴网，存在返回true，不存在返回false
        /// </summary>
        /// <returns></returns>
        private bool CheckMultiGridExist()
        {
            // Returns false in every case, and nothing is looked up.
            bool bExist = false;
            return bExist;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                {
                    // The container owns errorProviderTb, so it is released here. The text boxes,
                    // combos and button are disposed with the base form's Controls.
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Text, sizes and positions come from the form's resources through ApplyResources. Each
        /// direction combo gets two resource strings, so which item is index 0 is set there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallToGridForm));
            this.txtHorLable = new JALNENIA.BIM.RevitCommonLib.WaterMarkTextBox();
            this.lbLevel = new System.Windows.Forms.Label();
            this.errorProviderTb = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtVerLable = new JALNENIA.BIM.RevitCommonLib.WaterMarkTextBox();
            this.lbUpRight = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbStartlable = new System.Windows.Forms.GroupBox();
            this.grpSortLable = new System.Windows.Forms.GroupBox();
            this.cmbUpDown = new System.Windows.Forms.ComboBox();
            this.cmbLeftRight = new System.Windows.Forms.ComboBox();
            this.autoCMBGridType = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.lbGridType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderTb)).BeginInit();
            this.grbStartlable.SuspendLayout();
            this.grpSortLable.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtHorLable
            // 
            this.txtHorLable.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.txtHorLable, "txtHorLable");
            this.txtHorLable.Name = "txtHorLable";
            this.txtHorLable.WaterMark = "";
            // 
            // lbLevel
            // 
            resources.ApplyResources(this.lbLevel, "lbLevel");
            this.lbLevel.Name = "lbLevel";
            // 
            // errorProviderTb
            // 
            this.errorProviderTb.ContainerControl = this;
            // 
            // txtVerLable
            // 
            this.txtVerLable.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.txtVerLable, "txtVerLable");
            this.txtVerLable.Name = "txtVerLable";
            this.txtVerLable.WaterMark = "";
            // 
            // lbUpRight
            // 
            resources.ApplyResources(this.lbUpRight, "lbUpRight");
            this.lbUpRight.Name = "lbUpRight";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grbStartlable
            // 
            this.grbStartlable.Controls.Add(this.txtVerLable);
            this.grbStartlable.Controls.Add(this.txtHorLable);
            resources.ApplyResources(this.grbStartlable, "grbStartlable");
            this.grbStartlable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grbStartlable.Name = "grbStartlable";
            this.grbStartlable.TabStop = false;
            // 
            // grpSortLable
            // 
            this.grpSortLable.Controls.Add(this.cmbUpDown);
            this.grpSortLable.Controls.Add(this.cmbLeftRight);
            resources.ApplyResources(this.grpSortLable, "grpSortLable");
            this.grpSortLable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpSortLable.Name = "grpSortLable";
            this.grpSortLable.TabStop = false;
            // 
            // cmbUpDown
            // 
            this.cmbUpDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUpDown.FormattingEnabled = true;
            this.cmbUpDown.Items.AddRange(new object[] {
            resources.GetString("cmbUpDown.Items"),
            resources.GetString("cmbUpDown.Items1")});
            resources.ApplyResources(this.cmbUpDown, "cmbUpDown");
            this.cmbUpDown.Name = "cmbUpDown";
            // 
            // cmbLeftRight
            // 
            this.cmbLeftRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLeftRight.FormattingEnabled = true;
            this.cmbLeftRight.Items.AddRange(new object[] {
            resources.GetString("cmbLeftRight.Items"),
            resources.GetString("cmbLeftRight.Items1")});
            resources.ApplyResources(this.cmbLeftRight, "cmbLeftRight");
            this.cmbLeftRight.Name = "cmbLeftRight";
            // 
            // autoCMBGridType
            // 
            this.autoCMBGridType.ComboText = null;
            this.autoCMBGridType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoCMBGridType.FormattingEnabled = true;
            resources.ApplyResources(this.autoCMBGridType, "autoCMBGridType");
            this.autoCMBGridType.Name = "autoCMBGridType";
            // 
            // lbGridType
            // 
            resources.ApplyResources(this.lbGridType, "lbGridType");
            this.lbGridType.Name = "lbGridType";
            // 
            // WallToGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lbLevel);
            this.Controls.Add(this.lbGridType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.autoCMBGridType);
            this.Controls.Add(this.grpSortLable);
            this.Controls.Add(this.lbUpRight);
            this.Controls.Add(this.grbStartlable);
            this.Name = "WallToGridForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.WallToGridForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderTb)).EndInit();
            this.grbStartlable.ResumeLayout(false);
            this.grbStartlable.PerformLayout();
            this.grpSortLable.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private WaterMarkTextBox txtHorLable;
        private System.Windows.Forms.Label lbLevel;
        private System.Windows.Forms.ErrorProvider errorProviderTb;
        private WaterMarkTextBox txtVerLable;
        private System.Windows.Forms.Label lbUpRight;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grbStartlable;
        private System.Windows.Forms.GroupBox grpSortLable;
        private System.Windows.Forms.ComboBox cmbUpDown;
        private System.Windows.Forms.ComboBox cmbLeftRight;
        /// <summary>
        /// Empty until SetGridType fills it with the document's grid types.
        /// </summary>
        private AutoSizeComboBox autoCMBGridType;
        private System.Windows.Forms.Label lbGridType;
    }
}
