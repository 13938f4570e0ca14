/*
 * Collects a start label and two sort directions for renumbering grids chosen between two points.
 * Lable, IsLeftRight and IsDownUp read the controls on each call. Each direction combo is bound to
 * a fixed two-entry list that pairs display text with a bool. ValitorTB exposes a validator built
 * on the form's error provider.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Dialog for renumbering grids picked between two points: a start label and the sort
    /// direction.
    /// </summary>
    public class FormReSortTwoPoints : RevitToolFormBase
    {
        /// <summary>
        /// Created in the constructor on errorProviderTB, not on the form.
        /// </summary>
        private ControlValidator validatorTB;

        private IContainer components;

        private Label lbStartLable;

        private ErrorProvider errorProviderTB;

        private WaterMarkTextBox tbLable;

        private GroupBox grpSortLable;

        private ComboBox cmbUpDown;

        private ComboBox cmbLeftRight;

        /// <summary>
        /// 建立界面：两个方向下拉框以Text显示、以Value（是否从左往右、从下往上）取值
        /// </summary>
        public FormReSortTwoPoints()
        {
            this.InitializeComponent();
            this.ValitorTB = new ControlValidator(this.errorProviderTB);
            // DataSource is set after InitializeComponent has set the Text and Value members, and
            // assigning it selects the first entry, so both directions start as true.
            this.cmbLeftRight.DataSource = new[] { new { Text = "从左往右", Value = true }, new { Text = "从右往左", Value = false } };
            this.cmbUpDown.DataSource = new[] { new { Text = "从下往上", Value = true }, new { Text = "从上往下", Value = false } };
        }

        public ControlValidator ValitorTB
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

        /// <summary>
        /// Passes the text straight through to the box; this form runs no emptiness check on it.
        /// </summary>
        public string Lable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tbLable.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tbLable.Text = value;
            }
        }

        public bool IsLeftRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An empty selection reads as true, the same default as the frame dialog.
                return this.cmbLeftRight.SelectedItem == null || (bool)this.cmbLeftRight.SelectedValue;
            }
        }

        public bool IsDownUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // No selection counts as bottom-to-top.
                return this.cmbUpDown.SelectedItem == null || (bool)this.cmbUpDown.SelectedValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both direction combos sit inside grpSortLable, and the label box uses a larger font than
        /// the rest of the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbStartLable = new Label();
            this.errorProviderTB = new ErrorProvider(this.components);
            this.tbLable = new WaterMarkTextBox();
            this.grpSortLable = new GroupBox();
            this.cmbUpDown = new ComboBox();
            this.cmbLeftRight = new ComboBox();
            ((ISupportInitialize)this.errorProviderTB).BeginInit();
            this.grpSortLable.SuspendLayout();
            this.SuspendLayout();
            this.lbStartLable.AutoSize = true;
            this.lbStartLable.Location = new Point(25, 26);
            this.lbStartLable.Name = "lbStartLable";
            this.lbStartLable.Size = new Size(46, 15);
            this.lbStartLable.TabIndex = 0;
            this.lbStartLable.Text = "起点号";
            this.errorProviderTB.ContainerControl = this;
            this.tbLable.Font = new Font("宋体", 24f);
            this.tbLable.Location = new Point(90, 16);
            this.tbLable.Name = "tbLable";
            this.tbLable.Size = new Size(146, 40);
            this.tbLable.TabIndex = 3;
            this.grpSortLable.Controls.Add(this.cmbUpDown);
            this.grpSortLable.Controls.Add(this.cmbLeftRight);
            this.grpSortLable.Location = new Point(28, 80);
            this.grpSortLable.Name = "grpSortLable";
            this.grpSortLable.Size = new Size(343, 279);
            this.grpSortLable.TabIndex = 57;
            this.grpSortLable.TabStop = false;
            this.grpSortLable.Text = "结果";
            this.cmbUpDown.DisplayMember = "Text";
            this.cmbUpDown.Font = new Font("宋体", 12f);
            this.cmbUpDown.FormattingEnabled = true;
            this.cmbUpDown.Location = new Point(3, 96);
            this.cmbUpDown.Name = "cmbUpDown";
            this.cmbUpDown.Size = new Size(340, 26);
            this.cmbUpDown.TabIndex = 34;
            this.cmbUpDown.ValueMember = "Value";
            this.cmbLeftRight.DisplayMember = "Text";
            this.cmbLeftRight.FormattingEnabled = true;
            this.cmbLeftRight.Location = new Point(3, 21);
            this.cmbLeftRight.Name = "cmbLeftRight";
            this.cmbLeftRight.Size = new Size(340, 23);
            this.cmbLeftRight.TabIndex = 35;
            this.cmbLeftRight.ValueMember = "Value";
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(402, 373);
            base.Controls.Add(this.grpSortLable);
            base.Controls.Add(this.tbLable);
            base.Controls.Add(this.lbStartLable);
            base.Name = "FormReSortTwoPoints";
            this.Text = "选点起终排序";
            ((ISupportInitialize)this.errorProviderTB).EndInit();
            this.grpSortLable.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
