/*
 * Revit tool window that keeps an up and a down offset around a base elevation, plus a detail
 * level, which callers read through Up, Down and M_3DViewDetailLevel. The constructor sorts the
 * starting range into the offsets and subscribes to the application's ViewActivated. Each
 * activation renames the window after a matching 3D view and resets both offsets to zero. Load
 * creates the modeless external event and the validator for the two offset boxes, then fills the
 * controls; Refresh parses the boxes back into the offsets. Closing, or disposing after Load,
 * disposes the external event and unsubscribes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Line = Autodesk.Revit.DB.Line;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 多层选取三维
    /// </summary>
    public class Partial3DForm : RevitToolFormBase
    {
        /// <summary>
        /// Set only at the end of Load. Dispose checks it before running OnClosedForm and removing
        /// the ViewActivated handler, so a form disposed before Load skips both.
        /// </summary>
        bool m_isInitialized = false;

        Document m_doc = null;
        UIDocument m_uidoc = null;

        /// <summary>
        /// Zero until SetBoundaryBox2D captures the active view's origin height; view activations
        /// pass it to SetRange.
        /// </summary>
        double m_base = 0.0;
        /// <summary>
        /// Set by SetUniqueId, or by a view activation that matches a 3D view.
        /// </summary>
        string m_viewUniqueId = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbCurrentLevel;
        private System.Windows.Forms.Label lbDisplayRangLevel;
        private System.Windows.Forms.Label lbLevel;
        private System.Windows.Forms.Label lbFromTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtUp;
        private System.Windows.Forms.TextBox txtDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbDetailLevel;
        private System.Windows.Forms.Button btnRefresh;

        /// <summary>
        /// current and another are two elevations in either order; SetRange sorts them. The handler
        /// added here stays on the application until FormClosed or Dispose removes it.
        /// </summary>
        public Partial3DForm(UIDocument uidoc, double current, double another)
        {
            InitializeComponent();

            m_uidoc = uidoc;
            m_doc = m_uidoc.Document;
            // Must follow InitializeComponent, since SetRange writes the range label.
            SetRange(current, another);

            this.PinControl = true;
            // Kept so both unsubscribe paths detach from the same application object that was
            // subscribed.
            own3DApplication = m_uidoc.Application;
            // Removal elsewhere uses a new delegate instance, which still matches because delegate
            // equality compares target and method.
            own3DApplication.ViewActivated += new EventHandler<Autodesk.Revit.UI.Events.ViewActivatedEventArgs>(Application_ViewActivated);
        }

        #region // Events

        void Partial3DForm_Load(object sender, EventArgs e)
        {
            //ExternalEvents
            this.RevitEvent = new RevitModalLessEvent(m_uidoc, null);

            //validator
            System.Windows.Forms.Control[] child = new System.Windows.Forms.Control[2] { txtUp, txtDown };
            // Both offset boxes are checked as text; failures reach the error provider through the
            // handler attached next.
            this.Validator = new ControlValidator(
                new ControlValidationObject(child, null, ValidationType.TextType, null, true)
                );
            this.Validator.FatalValidationErrorOccurred += new FatalValidationErrorDelegate(Validator_FatalValidationErrorOccurred);

            //default size
            this.Width = 470;
            this.Height = 300;

            // Set before OnLoadForm so that from here on a Dispose also runs the close logic.
            m_isInitialized = true;

            // Runs after Validator exists, because filling the offset boxes raises TextChanged,
            // and that handler calls Validator.Validate.
            OnLoadForm();
        }

        /// <summary>
        /// Looks for the newly active view among the 3D views only. If it is not 3D, the title and
        /// m_viewUniqueId keep their previous values, but the offsets are still reset below.
        /// </summary>
        void Application_ViewActivated(object sender, Autodesk.Revit.UI.Events.ViewActivatedEventArgs e)
        {
            // Every view in the document is collected on each activation; the loop then filters
            // them to 3D views.
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            ICollection<Element> elements = collector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();

            foreach (Element element in elements)
            {
                Autodesk.Revit.DB.View view = element as Autodesk.Revit.DB.View;
                if (view == null)
                {
                    continue;
                }
                string curView = view.ViewName;
                if (view.ViewType != ViewType.ThreeD)
                {
                    continue; // 只过滤3D视图
                }
                // Views are matched by ElementId, and the loop stops at the first match.
                if (view.Id == e.CurrentActiveView.Id)
                {
                    this.Text = "多层选取三维[" + curView + "]";
                    m_viewUniqueId = view.UniqueId;
                    break;
                }
            }
            // Equal arguments take the else branch of SetRange, so both offsets become 0 and the
            // label shows m_base twice.
            SetRange(m_base, m_base);
        }

        void txt_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit of either box and needs the Validator that Load creates.
            this.Validator.Validate();
        }

        //A.    当未纳入管理的窗口打开后，直接关闭（base.Close）时便不会触发该事件
        //B.    当未纳入管理的窗口打开后，直接Dispose时会触发该事件
        //C.    因此建议在关闭时都用Dispose方式进行关闭
        void Partial3DForm_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Runs on a normal close; Dispose repeats the same two steps when the form was
            // initialized.
            OnClosedForm();
            own3DApplication.ViewActivated -= new EventHandler<Autodesk.Revit.UI.Events.ViewActivatedEventArgs>(Application_ViewActivated);


        }

        #endregion

        #region Methods

        /// <summary>
        /// The label always shows the lower value first. UpOffset is the gap and DownOffset is its
        /// negative: SetRange(3.0, 0.0) gives "显示标高(0 至 3)", Up = 3, Down = -3.
        /// </summary>
        void SetRange(double from, double to)
        {
            // Equal values take the else branch, giving two zero offsets.
            if (from < to)
            {
                lbDisplayRangLevel.Text = string.Format("显示标高({0} 至 {1})", from, to);

                UpOffset = to - from;
                DownOffset = from - to;
            }
            else
            {
                lbDisplayRangLevel.Text = string.Format("显示标高({0} 至 {1})", to, from);

                UpOffset = from - to;
                DownOffset = to - from;
            }
        }

        public void SetBoundaryBox2D(BoundaryBox2D box2d)
        {
            // Stored for callers to read back through m_box2d.
            m_box2d = box2d;
            // Captured here and used as the base of every later view activation.
            m_base = m_uidoc.ActiveView.Origin.Z;
        }

        public void SetUniqueId(string id)
        {
            m_viewUniqueId = id;
        }

        #endregion
        /// <summary>
        /// Written by the detail-level combo handler; OnLoadForm selects index 1, so it reads
        /// Medium once the form has loaded.
        /// </summary>
        public ViewDetailLevel M_3DViewDetailLevel { get; set; }

        private void cmbDetailLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Medium stays the value for index -1 or any index past the three items. Indices
            // follow the order of the combo items.
            M_3DViewDetailLevel = ViewDetailLevel.Medium;
            if (cmbDetailLevel.SelectedIndex == 0)
                M_3DViewDetailLevel = ViewDetailLevel.Coarse;
            else if (cmbDetailLevel.SelectedIndex == 1)
                M_3DViewDetailLevel = ViewDetailLevel.Medium;
            else if (cmbDetailLevel.SelectedIndex == 2)
                M_3DViewDetailLevel = ViewDetailLevel.Fine;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            double down, up;
            // Text that does not parse leaves the previous offset unchanged, with no message. The
            // values may carry any sign, unlike those from SetRange.
            if (double.TryParse(txtDown.Text, out down))
                this.DownOffset = down;
            if (double.TryParse(txtUp.Text, out up))
                this.UpOffset = up;
        }


        #region ui
        /// <summary>
        /// 窗体是否置顶于Revit之上。
        /// </summary>
        public bool PinControl
        {
            // Maps straight onto TopMost; the constructor sets it to true.
            get { return TopMost; }
            set { TopMost = value; }
        }

        UIApplication own3DApplication;

        /// <summary>
        /// 显示当前标高、偏移和详细程度（默认中等）。
        /// </summary>
        void OnLoadForm()
        {
            // A view with no associated level leaves the label empty.
            Level level = m_uidoc.ActiveView.GenLevel;
            lbLevel.Text = level == null ? "" : level.Name;
            // ToString uses the current culture, as double.TryParse in btnRefresh_Click does, so
            // the shown values parse back.
            txtUp.Text = UpOffset.ToString();
            txtDown.Text = DownOffset.ToString();
            cmbDetailLevel.SelectedIndex = 1;
        }

        /// <summary>
        /// 释放外部事件。
        /// </summary>
        void OnClosedForm()
        {
            // RevitEvent is created in Load, so it is null when the form closes before loading.
            if (RevitEvent != null)
            {
                RevitEvent.Dispose();
            }
        }

        void Validator_FatalValidationErrorOccurred(System.Windows.Forms.Control control, string message)
        {
            // Marks the failing control with the error icon and the message; the validator decides
            // when this is called.
            errorProvider1.SetError(control, message);
        }

        public ControlValidator Validator { get; set; }
        public RevitModalLessEvent RevitEvent { get; set; }
        public BoundaryBox2D m_box2d { get; set; }

        /// <summary>
        /// After SetRange, UpOffset is never negative and DownOffset is its negative.
        /// </summary>
        private double UpOffset { get; set; }
        private double DownOffset { get; set; }

        public double Down
        {
            get { return DownOffset; }
        }

        public double Up
        {
            get { return UpOffset; }
        }

        protected override void Dispose(bool disposing)
        {
            if (m_isInitialized)
            {
                OnClosedForm();
                own3DApplication.ViewActivated -= new EventHandler<Autodesk.Revit.UI.Events.ViewActivatedEventArgs>(Application_ViewActivated);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Attaches the Load and FormClosed handlers here, so closing the window runs OnClosedForm
        /// and unsubscribes from ViewActivated.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbCurrentLevel = new System.Windows.Forms.Label();
            this.lbDisplayRangLevel = new System.Windows.Forms.Label();
            this.lbLevel = new System.Windows.Forms.Label();
            this.lbFromTo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUp = new System.Windows.Forms.TextBox();
            this.txtDown = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbDetailLevel = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbCurrentLevel
            // 
            this.lbCurrentLevel.AutoSize = true;
            this.lbCurrentLevel.Location = new System.Drawing.Point(12, 12);
            this.lbCurrentLevel.Name = "lbCurrentLevel";
            this.lbCurrentLevel.Text = "当前标高:";
            // 
            // lbLevel
            // 
            this.lbLevel.AutoSize = true;
            this.lbLevel.Location = new System.Drawing.Point(90, 12);
            this.lbLevel.Name = "lbLevel";
            // 
            // lbDisplayRangLevel
            // 
            this.lbDisplayRangLevel.AutoSize = true;
            this.lbDisplayRangLevel.Location = new System.Drawing.Point(12, 36);
            this.lbDisplayRangLevel.Name = "lbDisplayRangLevel";
            // 
            // lbFromTo
            // 
            this.lbFromTo.AutoSize = true;
            this.lbFromTo.Location = new System.Drawing.Point(12, 60);
            this.lbFromTo.Name = "lbFromTo";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 25);
            this.label3.Name = "label3";
            this.label3.Text = "向上:";
            // 
            // txtUp
            // 
            this.txtUp.Location = new System.Drawing.Point(60, 22);
            this.txtUp.Name = "txtUp";
            this.txtUp.Size = new System.Drawing.Size(100, 21);
            this.txtUp.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(165, 25);
            this.label5.Name = "label5";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 60);
            this.label4.Name = "label4";
            this.label4.Text = "向下:";
            // 
            // txtDown
            // 
            this.txtDown.Location = new System.Drawing.Point(60, 57);
            this.txtDown.Name = "txtDown";
            this.txtDown.Size = new System.Drawing.Size(100, 21);
            this.txtDown.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(165, 60);
            this.label6.Name = "label6";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtUp);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtDown);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(12, 84);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 100);
            this.groupBox1.Text = "偏移";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 200);
            this.label7.Name = "label7";
            this.label7.Text = "详细程度:";
            // 
            // cmbDetailLevel
            // 
            this.cmbDetailLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetailLevel.Items.AddRange(new object[] { "粗略", "中等", "精细" });
            this.cmbDetailLevel.Location = new System.Drawing.Point(90, 197);
            this.cmbDetailLevel.Name = "cmbDetailLevel";
            this.cmbDetailLevel.Size = new System.Drawing.Size(120, 20);
            this.cmbDetailLevel.SelectedIndexChanged += new System.EventHandler(this.cmbDetailLevel_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(350, 195);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // Partial3DForm
            // 
            this.ClientSize = new System.Drawing.Size(454, 261);
            this.Controls.Add(this.lbCurrentLevel);
            this.Controls.Add(this.lbLevel);
            this.Controls.Add(this.lbDisplayRangLevel);
            this.Controls.Add(this.lbFromTo);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbDetailLevel);
            this.Controls.Add(this.btnRefresh);
            this.Name = "Partial3DForm";
            this.Text = "多层选取三维";
            this.Load += new System.EventHandler(this.Partial3DForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Partial3DForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
