/*
 * Gathers options for renumbering a framed selection of grids: start labels in a level box and an
 * upright box, a counting direction for each axis, and a grid type. SetGridType fills the grid
 * type list. SetTbEnable decides which of the two groups is active. ShrinkForm hides the upright
 * row. Moving the mouse off a label box checks it for emptiness, records the error in the shared
 * validator and sets LableIsNull, which reflects only the most recent check. The direction and
 * grid type properties read the current selections, and LevelLableEnabled and UprightLableEnabled
 * report whether each box can currently be used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class FormReSortFrameAxis : RevitToolFormBase
    {
        private IContainer components;

        private Label lbLevel;

        private Label lbUpRight;

        private ErrorProvider errorProviderTb;

        private WaterMarkTextBox tbLevelLable;

        private WaterMarkTextBox tbUpRightLable;

        private GroupBox grpSortLable;

        private ComboBox cmbUpDown;

        private ComboBox cmbLeftRight;

        private GroupBox grbStartLable;

        private AutoSizeComboBox autoCMBGridType;

        private Label lbGridType;

        /// <summary>
        /// Built on the error provider rather than on the form, and reset at the start of each
        /// emptiness check.
        /// </summary>
        private ControlValidator validatorTB;

        /// <summary>
        /// False until a label box has been left with the mouse; after that it holds only the
        /// result of the latest check.
        /// </summary>
        private bool lableIsNull;

        /// <summary>
        /// 建立界面：两个方向下拉框以Text显示、以Value（是否从左往右、从下往上）取值
        /// </summary>
        public FormReSortFrameAxis()
        {
            this.InitializeComponent();
            this.ValidatorTB = new ControlValidator(this.errorProviderTb);
            // Both combos bind through the Text and Value members set in InitializeComponent, so
            // SelectedValue is the bool. Assigning DataSource selects the first entry, which
            // starts both directions as true.
            this.cmbLeftRight.DataSource = new[] { new { Text = "横向轴从左往右", Value = true }, new { Text = "横向轴从右往左", Value = false } };
            this.cmbUpDown.DataSource = new[] { new { Text = "纵向轴从下往上", Value = true }, new { Text = "纵向轴从上往下", Value = false } };
        }

        public ControlValidator ValidatorTB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.validatorTB;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.validatorTB = value;
            }
        }

        public bool LableIsNull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.lableIsNull;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.lableIsNull = value;
            }
        }

        /// <summary>
        /// A child control's Enabled follows its parent, so this reads false while SetTbEnable has
        /// grbStartLable disabled.
        /// </summary>
        public bool LevelLableEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbLevelLable.Enabled;
            }
        }

        /// <summary>
        /// Same rule as the level box: false while grbStartLable is disabled.
        /// </summary>
        public bool UprightLableEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbUpRightLable.Enabled;
            }
        }

        /// <summary>
        /// Setting the text does not run the emptiness check, which runs only on MouseLeave.
        /// </summary>
        public string LevelLable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbLevelLable.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tbLevelLable.Text = value;
            }
        }

        public string UprightLable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbUpRightLable.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tbUpRightLable.Text = value;
            }
        }

        public bool IsLeftRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // No selection means true, so left-to-right is the default.
                return this.cmbLeftRight.SelectedItem == null || (bool)this.cmbLeftRight.SelectedValue;
            }
        }

        public bool IsDownUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // No selection means true, so bottom-to-top is the default.
                return this.cmbUpDown.SelectedItem == null || (bool)this.cmbUpDown.SelectedValue;
            }
        }

        public GridType GridType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Throws if no grid type is listed or selected, because the cast result is used
                // directly.
                return (this.autoCMBGridType.SelectedItem as LZGridType).MGridType;
            }
        }

        /// <summary>
        /// Hiding the row does not disable the box, so UprightLableEnabled still follows the
        /// group's state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShrinkForm()
        {
            this.lbUpRight.Visible = false;
            this.tbUpRightLable.Visible = false;
            // Hiding the upright row moves the sort group and grid type picker up 40 pixels; the
            // group heights are then reset from the form height.
            this.grpSortLable.Height -= 40;
            this.grpSortLable.Top -= 40;
            this.lbGridType.Top -= 40;
            this.autoCMBGridType.Top -= 40;
            // These assignments overwrite the heights just reduced: with the form 300 high, the
            // sort group becomes 250 and the start-label group 280.
            this.grpSortLable.Height = this.Height - 50;
            this.grbStartLable.Height = this.Height - 20;
            this.grbStartLable.SuspendLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGridType(Document doc)
        {
            // The list is sorted before any items enter the combo, so AddRange inserts them in
            // their final order.
            List<AutoSizeComboBoxItem> list = new List<AutoSizeComboBoxItem>();
            // Lists every grid type in the document, sorted by display text with an ordinal
            // compare so the order does not depend on culture.
            foreach (GridType current in new FilteredElementCollector(doc).OfClass(typeof(GridType)).Cast<GridType>())
            {
                list.Add(new LZGridType(current));
            }
            // With no grid types, the combo stays empty and nothing is selected.
            if (list.Count > 0)
            {
                list.Sort((x, y) => string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal));
                this.autoCMBGridType.Items.AddRange(list.ToArray());
                // AddRange appends without clearing, so a second call would list each type twice.
                this.autoCMBGridType.SelectedIndex = 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTbEnable(bool? isLevel)
        {
            // Null disables both groups; true enables only the sort group and false only the
            // start-label group.
            this.grpSortLable.Enabled = (isLevel.HasValue && isLevel.Value);
            this.grbStartLable.Enabled = (isLevel.HasValue && !isLevel.Value);
            this.lbLevel.Enabled = this.grpSortLable.Enabled;
            this.lbUpRight.Enabled = this.grbStartLable.Enabled;
        }

        /// <summary>
        /// Runs on MouseLeave, not when focus leaves or the text changes, so typing in the box and
        /// tabbing away skips the check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbLevelLable_MouseLeave(object sender, EventArgs e)
        {
            // Clears earlier errors first so only the current emptiness check is reported.
            this.ValidatorTB.Reset();
            // Only an empty string counts; whitespace passes.
            this.LableIsNull = (this.tbLevelLable.Text == "");
            if (this.LableIsNull)
            {
                this.errorProviderTb.SetError(this.tbLevelLable, "轴线编号不能为空");
                this.ValidatorTB.AddControlError("轴线编号不能为空", typeof(RequiredError));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbUpRightLable_MouseLeave(object sender, EventArgs e)
        {
            // Same check as the level box, for the upright label; both share one LableIsNull flag,
            // so the last box left decides it.
            this.ValidatorTB.Reset();
            this.LableIsNull = (this.tbUpRightLable.Text == "");
            if (this.LableIsNull)
            {
                this.errorProviderTb.SetError(this.tbUpRightLable, "轴线编号不能为空");
                this.ValidatorTB.AddControlError("轴线编号不能为空", typeof(RequiredError));
            }
        }

        /// <summary>
        /// All three combos use DropDownList, so only the bound or listed entries can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbLevel = new Label();
            this.lbUpRight = new Label();
            this.errorProviderTb = new ErrorProvider(this.components);
            this.tbLevelLable = new WaterMarkTextBox();
            this.tbUpRightLable = new WaterMarkTextBox();
            this.grpSortLable = new GroupBox();
            this.cmbUpDown = new ComboBox();
            this.cmbLeftRight = new ComboBox();
            this.grbStartLable = new GroupBox();
            this.autoCMBGridType = new AutoSizeComboBox();
            this.lbGridType = new Label();
            ((ISupportInitialize)this.errorProviderTb).BeginInit();
            this.grpSortLable.SuspendLayout();
            this.grbStartLable.SuspendLayout();
            this.SuspendLayout();
            this.lbLevel.AutoSize = true;
            this.lbLevel.Location = new System.Drawing.Point(12, 30);
            this.lbLevel.Name = "lbLevel";
            this.lbLevel.Text = "横向轴起始编号";
            this.tbLevelLable.Location = new System.Drawing.Point(120, 24);
            this.tbLevelLable.Name = "tbLevelLable";
            this.tbLevelLable.Size = new System.Drawing.Size(120, 25);
            this.tbLevelLable.MouseLeave += this.tbLevelLable_MouseLeave;
            this.lbUpRight.AutoSize = true;
            this.lbUpRight.Location = new System.Drawing.Point(12, 70);
            this.lbUpRight.Name = "lbUpRight";
            this.lbUpRight.Text = "纵向轴起始编号";
            this.tbUpRightLable.Location = new System.Drawing.Point(120, 64);
            this.tbUpRightLable.Name = "tbUpRightLable";
            this.tbUpRightLable.Size = new System.Drawing.Size(120, 25);
            this.tbUpRightLable.MouseLeave += this.tbUpRightLable_MouseLeave;
            this.grbStartLable.Controls.Add(this.lbLevel);
            this.grbStartLable.Controls.Add(this.tbLevelLable);
            this.grbStartLable.Controls.Add(this.lbUpRight);
            this.grbStartLable.Controls.Add(this.tbUpRightLable);
            this.grbStartLable.Location = new System.Drawing.Point(12, 12);
            this.grbStartLable.Name = "grbStartLable";
            this.grbStartLable.Size = new System.Drawing.Size(260, 105);
            this.grbStartLable.TabStop = false;
            this.grbStartLable.Text = "设置起始编号";
            this.cmbLeftRight.DisplayMember = "Text";
            this.cmbLeftRight.ValueMember = "Value";
            this.cmbLeftRight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLeftRight.Location = new System.Drawing.Point(12, 26);
            this.cmbLeftRight.Name = "cmbLeftRight";
            this.cmbLeftRight.Size = new System.Drawing.Size(230, 23);
            this.cmbUpDown.DisplayMember = "Text";
            this.cmbUpDown.ValueMember = "Value";
            this.cmbUpDown.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUpDown.Location = new System.Drawing.Point(12, 62);
            this.cmbUpDown.Name = "cmbUpDown";
            this.cmbUpDown.Size = new System.Drawing.Size(230, 23);
            this.grpSortLable.Controls.Add(this.cmbLeftRight);
            this.grpSortLable.Controls.Add(this.cmbUpDown);
            this.grpSortLable.Location = new System.Drawing.Point(12, 125);
            this.grpSortLable.Name = "grpSortLable";
            this.grpSortLable.Size = new System.Drawing.Size(260, 100);
            this.grpSortLable.TabStop = false;
            this.grpSortLable.Text = "重排开始方向";
            this.lbGridType.AutoSize = true;
            this.lbGridType.Location = new System.Drawing.Point(12, 240);
            this.lbGridType.Name = "lbGridType";
            this.lbGridType.Text = "轴网类型";
            this.autoCMBGridType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.autoCMBGridType.Location = new System.Drawing.Point(90, 236);
            this.autoCMBGridType.Name = "autoCMBGridType";
            this.autoCMBGridType.Size = new System.Drawing.Size(182, 23);
            this.errorProviderTb.ContainerControl = this;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(286, 272);
            this.Controls.Add(this.grbStartLable);
            this.Controls.Add(this.grpSortLable);
            this.Controls.Add(this.lbGridType);
            this.Controls.Add(this.autoCMBGridType);
            this.Name = "FormReSortFrameAxis";
            this.Text = "框选轴网重排编号";
            ((ISupportInitialize)this.errorProviderTb).EndInit();
            this.grpSortLable.ResumeLayout(false);
            this.grbStartLable.ResumeLayout(false);
            this.grbStartLable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
