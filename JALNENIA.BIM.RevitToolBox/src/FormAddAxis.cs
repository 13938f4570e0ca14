/*
 * Collects an offset for adding grid lines: a typed value, a choice between a distance offset and
 * the alternative option, and a doubling checkbox. OffValue, IsOffDis and IsAppend read the
 * controls each time they are called, so they report whatever state the dialog holds at that
 * moment. SetRdbInfo takes two reference points and rewrites the alternative option's label. When
 * no reference line is given, it locks the dialog to a 0 mm option. Leaving the distance box
 * parses and rewrites its text, doubling the value once if the checkbox is ticked, and toggling
 * either radio button can replace the shared validator.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using XYZ = Autodesk.Revit.DB.XYZ;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Exposes its results only through read-only properties; nothing is copied out when the dialog
    /// closes.
    /// </summary>
    public class FormAddAxis : RevitToolFormBase
    {
        /// <summary>
        /// Owns the error provider, so disposing it in Dispose(bool) also frees that provider.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Read by IsAppend and unticked by the distance box's Leave handler once it has doubled a
        /// value.
        /// </summary>
        private CheckBox chkAppend;

        /// <summary>
        /// Its Field.Text is the string parsed both by OffValue and by the Leave handler.
        /// </summary>
        private WaterMarkTextBox tbDistance;

        private Panel panel1;

        /// <summary>
        /// The alternative to the distance option; SetRdbInfo replaces its designer label with one
        /// based on the reference geometry.
        /// </summary>
        private RadioButton rdbOffAngel;

        private RadioButton rdbOffDis;

        private ErrorProvider errorProviderTB;

        /// <summary>
        /// Replaced with a new instance by the radio handler, so a reference taken earlier can go
        /// stale; read Validator again when it is needed.
        /// </summary>
        private ControlValidator validator;

        /// <summary>
        /// 建立界面；偏移值的验证器以本窗体为容器
        /// </summary>
        public FormAddAxis()
        {
            this.InitializeComponent();
            this.validator = new ControlValidator(this);
        }

        /// <summary>
        /// Reads the text after any rewrite by the Leave handler: typing 500 with doubling ticked,
        /// then leaving the box, makes this return 1000.
        /// </summary>
        public double OffValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double num = 0.0;
                // Text that does not parse as a number reads as zero, so callers never see a parse
                // failure.
                double result;
                if (double.TryParse(this.tbDistance.Field.Text, out num))
                {
                    result = num;
                }
                else
                {
                    result = 0.0;
                }
                return result;
            }
        }

        /// <summary>
        /// False whenever the alternative option is chosen, including after SetRdbInfo with a null
        /// line, which forces distance off.
        /// </summary>
        public bool IsOffDis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rdbOffDis.Checked;
            }
        }

        /// <summary>
        /// Reads false after the Leave handler has doubled a value, because that handler unticks
        /// the box.
        /// </summary>
        public bool IsAppend
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.chkAppend.Checked;
            }
        }

        public ControlValidator Validator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.validator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.validator = value;
            }
        }

        /// <summary>
        /// Focus starts in the distance box, so typing goes straight into the offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormAddAxis_Load(object sender, EventArgs e)
        {
            this.tbDistance.Select();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbDistance_TextChanged(object sender, EventArgs e)
        {
            double num;
            // Unparseable text is left as typed and no doubling happens, so the checkbox stays
            // ticked for the next valid entry.
            if (!double.TryParse(this.tbDistance.Field.Text, out num))
            {
                return;
            }
            // With doubling ticked, the typed value is doubled once and the box is unticked so a
            // later edit does not double it again; 500 becomes 1000.
            if (this.chkAppend.Checked)
            {
                num *= 2.0;
                this.chkAppend.Checked = false;
            }
            // Writing Text here does not rerun this handler, which runs when the box is left, so
            // the full typed value is handled once.
            this.tbDistance.Text = Convert.ToString(num);
            this.tbDistance.Reset();
            // Selecting the whole value lets the next typing replace it rather than append to it.
            this.tbDistance.SelectAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseForm()
        {
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRdbInfo(XYZ centerLine, XYZ centerArc)
        {
            // With no reference line, only the zero-distance option is offered and locked, and the
            // form is shrunk to drop the unused row.
            if (centerLine == null)
            {
                this.rdbOffAngel.Text = "距参照边线" + Convert.ToString(0m) + "mm";
                // Each of these Checked changes can raise the shared radio handler, and with
                // distance off that handler replaces the validator.
                this.rdbOffDis.Checked = false;
                this.rdbOffAngel.Checked = true;
                this.rdbOffDis.Enabled = false;
                this.rdbOffAngel.Enabled = false;
                this.Height -= 26;
                this.chkAppend.Top -= 20;
                this.panel1.Height -= 18;
            }
            else
            {
                if (centerArc == null)
                {
                    this.rdbOffAngel.Text = "加在参照边线上，与参照边线的夹角：";
                }
                else
                {
                    // DistanceTo is in feet and the label shows millimetres; a 0.5 ft gap reads
                    // 152.40 mm.
                    double num = Convert.ToDouble(centerLine.DistanceTo(centerArc));
                    // Centres closer than 0.001 ft count as the same point and get the arc wording
                    // instead of a distance.
                    if (num < 0.001)
                    {
                        this.rdbOffAngel.Text = "保持半径轴网不变，轴网随半径轴网圆弧变化：";
                    }
                    else
                    {
                        this.rdbOffAngel.Text = "距参照边线" + Convert.ToString(304.8m * Convert.ToDecimal(centerLine.DistanceTo(centerArc))) + "mm";
                    }
                }
            }
        }

        /// <summary>
        /// Wired to both radio buttons, so one switch between them raises it twice, once for the
        /// button that unchecks and once for the one that checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rdbOffAngel_CheckedChanged(object sender, EventArgs e)
        {
            // Unless distance offset is chosen with a nonzero value, the validator is replaced
            // with a fresh one, dropping earlier errors.
            if (!(this.rdbOffDis.Checked && this.tbDistance.Text != "0"))
            {
                // The text is compared literally, so "0.0" counts as nonzero here and an empty box
                // does too.
                this.validator = new ControlValidator(this);
                this.Validator = this.validator;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not from the
            // finalizer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The distance box's handler is attached to Leave, not TextChanged, and both radios share
        /// one CheckedChanged handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormAddAxis));
            this.chkAppend = new CheckBox();
            this.tbDistance = new WaterMarkTextBox();
            this.panel1 = new Panel();
            this.rdbOffAngel = new RadioButton();
            this.rdbOffDis = new RadioButton();
            this.errorProviderTB = new ErrorProvider(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.errorProviderTB).BeginInit();
            this.SuspendLayout();
            this.chkAppend.AutoSize = true;
            this.chkAppend.Location = new Point(30, 219);
            this.chkAppend.Name = "chkAppend";
            this.chkAppend.Size = new Size(180, 19);
            this.chkAppend.TabIndex = 8;
            this.chkAppend.Text = "基于偏移值生成轴网双押";
            this.chkAppend.UseVisualStyleBackColor = true;
            this.tbDistance.Font = new Font("宋体", 15f);
            this.tbDistance.Location = new Point(248, 92);
            this.tbDistance.Name = "tbDistance";
            this.tbDistance.Size = new Size(102, 29);
            this.tbDistance.TabIndex = 9;
            this.tbDistance.Leave += this.tbDistance_TextChanged;
            this.panel1.BackColor = Color.White;
            this.panel1.BackgroundImageLayout = ImageLayout.None;
            this.panel1.Controls.Add(this.rdbOffAngel);
            this.panel1.Controls.Add(this.rdbOffDis);
            this.panel1.Location = new Point(30, 122);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(364, 73);
            this.panel1.TabIndex = 10;
            this.rdbOffAngel.AutoSize = true;
            this.rdbOffAngel.Checked = true;
            this.rdbOffAngel.Location = new Point(3, 46);
            this.rdbOffAngel.Name = "rdbOffAngel";
            this.rdbOffAngel.Size = new Size(335, 19);
            this.rdbOffAngel.TabIndex = 0;
            this.rdbOffAngel.TabStop = true;
            this.rdbOffAngel.Text = "与参照轮廓的相对角度保持不变，其他轴网根据选定轮廓定义等距";
            this.rdbOffAngel.UseVisualStyleBackColor = true;
            this.rdbOffAngel.CheckedChanged += this.rdbOffAngel_CheckedChanged;
            this.rdbOffDis.AutoSize = true;
            this.rdbOffDis.Location = new Point(3, 8);
            this.rdbOffDis.Name = "rdbOffDis";
            this.rdbOffDis.Size = new Size(89, 19);
            this.rdbOffDis.TabIndex = 0;
            this.rdbOffDis.Text = "距离偏移：";
            this.rdbOffDis.UseVisualStyleBackColor = true;
            this.rdbOffDis.CheckedChanged += this.rdbOffAngel_CheckedChanged;
            this.errorProviderTB.ContainerControl = this;
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.BackColor = SystemColors.HotTrack;
            this.ClientSize = new Size(429, 307);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.tbDistance);
            base.Controls.Add(this.chkAppend);
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.Location = new Point(8, 49);
            base.Name = "FormAddAxis";
            this.Text = "轴网偏移值";
            base.Load += this.FormAddAxis_Load;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.errorProviderTB).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
