#region Namespaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Autodesk.Revit.DB;
using LBox;
using LCui;
using LBase;
using LBim.Core;
using View = Autodesk.Revit.DB.View;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Form for exporting a colour 3D view and a plain 3D view as images. Load makes sure both
    /// views exist.
    /// </summary>
    public class BatchExportImageForm : RevitToolFormBase
    {
        #region Event handling methods

        public BatchExportImageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this() must run first so the controls exist before they are set. Load fills the combo
        /// lists again once it has created any missing view.
        /// </summary>
        public BatchExportImageForm(Document doc)
            : this()
        {
            // The lists are filled here and again in Load, after any missing view has been
            // created.
            _exportImageManager = new ExportViewToImageManager();
            _cv = new ControlValidator(dataErrorProvider);
            _doc = doc;

            // Checked by default, so both view kinds export as lossless JPEG unless unchecked.
            chkWeb.Checked = true;
            cmbColorView.DataSource = _exportImageManager.GetColorModel();
            cmbNoColorView.DataSource = _exportImageManager.GetNoColorModel();
        }

        public void Export()
        {
            // Setting DialogResult closes a form shown modally.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Checks non-template views in the project browser by name. The first view whose name
        /// contains "{3D}" is renamed to the colour name at scale 100, so later runs find it under
        /// that name. The plain view is a new isometric view from the first 3D view type.
        /// </summary>
        void BatchExportImageForm_Load(object sender, EventArgs e)
        {
            bool isColorFit = false;
            bool isNoColorFit = false;
            // Matching uses Contains, so a name such as "彩图三维 2" also counts as found.
            foreach (View view in _doc.Get<View>().Cast<View>().Where(v=>!v.IsTemplate && v.IsInMainTree()))
            {
                if (view.Name.Contains("彩图三维"))
                    isColorFit = true;
                if (view.Name.Contains("noColor3D"))
                    isNoColorFit = true;
                // Stops scanning once both names are found.
                if (isColorFit && isNoColorFit)
                    break;
            }
            if (!isColorFit)
            {
                // This query searches all views, templates included.
                var viewElements = from View v in new FilteredElementCollector(_doc).OfClass(typeof(View))
                                   where (v is View) && v.Name.Contains("{3D}")
                                   select v;
                if (viewElements != null)
                    if (viewElements.Any())
                    {
                        // Takes the first match in collector order.
                        View view = viewElements.First();
                        // Renaming a view changes the document, so it needs a transaction.
                        using (Transaction ts = new Transaction(_doc))
                        {
                            ts.Start("rename colorfit.");

                            view.Scale = 100;
                            view.Name = "彩图三维";

                            ts.Commit();
                        }
                    }

            }

            if (!isNoColorFit)
            {
                // CreateIsometric needs the id of a ThreeDimensional view family type, hence this
                // filter.
                var viewElements = from v in new FilteredElementCollector(_doc).OfClass(typeof(ViewFamilyType))
                                   where ((ViewFamilyType)v).ViewFamily == ViewFamily.ThreeDimensional
                                   select v;

                if (viewElements != null)
                    if (viewElements.Any())
                        using (Transaction ts = new Transaction(_doc))
                        {
                            ts.Start("create new 3d view");
                            var view = View3D.CreateIsometric(_doc, viewElements.First().Id);
                            // With this name, later loads find the view and create no second one.
                            view.Name = "noColor3D";
                            view.Scale = 100;
                            ts.Commit();
                        }
            }

            // Refilled so both lists include a view renamed or created above.
            cmbColorView.DataSource = _exportImageManager.GetColorModel();
            cmbNoColorView.DataSource = _exportImageManager.GetNoColorModel();


        }

        void btnBrowse_Click(object sender, EventArgs e)
        {
            txtFileName.Text = _exportImageManager.GetDir();
        }

        /// <summary>
        /// Shared by both size radios. Zoom is editable only in zoom mode, and pixel size and
        /// direction only in fit mode. The handler is wired after fit mode is checked, so the
        /// pixel box starts enabled.
        /// </summary>
        void radBtn_CheckedChange(object sender, EventArgs e)
        {
            numericZoom.Enabled = radBtnZoom.Checked;
            txtPixelSize.Enabled = radBtnFitSize.Checked;
            panelDir.Enabled = radBtnFitSize.Checked;
        }

        /// <summary>
        /// Opens the chosen colour view and shows the line form for it modally, then activates the
        /// chosen plain view, which ends up active.
        /// </summary>
        void btnSelectView_Click(object sender, EventArgs e)
        {
            // Matches views by the ElementId held in the selected ComboBoxNValue.
            var viewBoostLine = cmbColorView.SelectedItem == null ? null : new FilteredElementCollector(_doc).OfClass(typeof(View)).FirstOrDefault(p => p.Id == ((ComboBoxNValue)cmbColorView.SelectedItem).Value);

            if (viewBoostLine != null)
            {
                LApp.UIApp.OpenAndActivateView(viewBoostLine.Id);

                var boostLineForm = new FrmSetModelLineByView
                {
                    StartPosition = FormStartPosition.CenterParent,
                    ShowInTaskbar = false
                };

                // ShowDialog blocks until the line form closes; only then is the plain view
                // activated.
                boostLineForm.ShowDialog();
            }

            var viewNoBoostLine = cmbNoColorView.SelectedValue == null ? null : new FilteredElementCollector(_doc).OfClass(typeof(View)).FirstOrDefault(p => p.Id == ((ComboBoxNValue)cmbNoColorView.SelectedValue).Value);

            if (viewNoBoostLine != null)
                LApp.UIApp.OpenAndActivateView((viewNoBoostLine as View).Id);
        }


        /// <summary>
        /// A null result from the manager aborts and leaves the form unchanged.
        /// </summary>
        void btnExport_Click(object sender, EventArgs e)
        {
            // Keep track of multiple export states
            var exportedViews = _exportImageManager.AddViewsToExportImage(_doc);
            if (exportedViews == null) return;

            _exportedViews = exportedViews;
            // A set DialogResult closes the modal form.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric pixel text. The control keeps zoom
        /// within 1..100. chkWeb picks lossless JPEG for both view kinds.
        /// </summary>
        ImageExportOptions CreateImageExportOptions()
        {
            // ExportRange is the visible region of the current view, so the exported image depends
            // on which view is active. PixelSize and direction apply with FitToPage,
            // ZoomPercentage with Zoom. Example: pixel text "1024" gives PixelSize 1024.
            var option = new ImageExportOptions
            {
                ZoomType = radBtnFitSize.Checked ? ZoomFitType.FitToPage : ZoomFitType.Zoom,
                FitDirection = radBtnHorDir.Checked ? FitDirectionType.Horizontal : FitDirectionType.Vertical,
                ExportRange = ExportRange.VisibleRegionOfCurrentView,
                ZoomPercentage = (int)numericZoom.Value,
                PixelSize = Convert.ToInt32(txtPixelSize.Text),
                FilePath = _exportImageManager.LblFile,
                HLRandWFViewsFileType = chkWeb.Checked ? ImageFileType.JPEGLossless : ImageFileType.JPEG,
                ShadowViewsFileType = chkWeb.Checked ? ImageFileType.JPEGLossless : ImageFileType.JPEG,
                ImageResolution = ImageResolution.DPI_600
            };
            return option;
        }
        #endregion // Event handling methods

        #region Helper methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The zoom box starts disabled because fit mode starts checked. Minimum and Maximum are
        /// set before Value, since a Value outside the range throws. Layout is suspended while
        /// controls are added.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            dataErrorProvider = new System.Windows.Forms.ErrorProvider(components);
            btnExport = new System.Windows.Forms.Button();
            grpImageSize = new System.Windows.Forms.GroupBox();
            label4 = new System.Windows.Forms.Label();
            numericZoom = new System.Windows.Forms.NumericUpDown();
            panelDir = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            radBtnHorDir = new System.Windows.Forms.RadioButton();
            radBtnVerDir = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            txtPixelSize = new System.Windows.Forms.TextBox();
            radBtnZoom = new System.Windows.Forms.RadioButton();
            radBtnFitSize = new System.Windows.Forms.RadioButton();
            btnBrowse = new System.Windows.Forms.Button();
            txtFileName = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            grpImageFormat = new System.Windows.Forms.GroupBox();
            cmbNoColorView = new System.Windows.Forms.ComboBox();
            label6 = new System.Windows.Forms.Label();
            cmbImageQuality = new System.Windows.Forms.ComboBox();
            label7 = new System.Windows.Forms.Label();
            cmbColorView = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            btnCancel = new System.Windows.Forms.Button();
            btnSelectView = new System.Windows.Forms.Button();
            chkWeb = new System.Windows.Forms.CheckBox();
            grpImageSize.SuspendLayout();
            panelDir.SuspendLayout();
            grpImageFormat.SuspendLayout();
            SuspendLayout();

            // dataErrorProvider
            dataErrorProvider.ContainerControl = this;

            // label1
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Text = "输出路径：";

            // txtFileName
            txtFileName.Location = new System.Drawing.Point(90, 12);
            txtFileName.Name = "txtFileName";
            txtFileName.Size = new System.Drawing.Size(300, 21);

            // btnBrowse
            btnBrowse.Location = new System.Drawing.Point(396, 10);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(75, 23);
            btnBrowse.Text = "浏览...";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += btnBrowse_Click;

            // radBtnFitSize
            radBtnFitSize.AutoSize = true;
            radBtnFitSize.Checked = true;
            radBtnFitSize.Location = new System.Drawing.Point(15, 22);
            radBtnFitSize.Name = "radBtnFitSize";
            radBtnFitSize.Text = "适应尺寸";
            radBtnFitSize.CheckedChanged += radBtn_CheckedChange;

            // label2
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(35, 48);
            label2.Name = "label2";
            label2.Text = "像素：";

            // txtPixelSize
            txtPixelSize.Location = new System.Drawing.Point(90, 45);
            txtPixelSize.Name = "txtPixelSize";
            txtPixelSize.Size = new System.Drawing.Size(80, 21);
            txtPixelSize.Text = "1024";

            // label3
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(0, 7);
            label3.Name = "label3";
            label3.Text = "方向：";

            // radBtnHorDir
            radBtnHorDir.AutoSize = true;
            radBtnHorDir.Checked = true;
            radBtnHorDir.Location = new System.Drawing.Point(50, 5);
            radBtnHorDir.Name = "radBtnHorDir";
            radBtnHorDir.Text = "水平";

            // radBtnVerDir
            radBtnVerDir.AutoSize = true;
            radBtnVerDir.Location = new System.Drawing.Point(120, 5);
            radBtnVerDir.Name = "radBtnVerDir";
            radBtnVerDir.Text = "垂直";

            // panelDir
            panelDir.Controls.Add(label3);
            panelDir.Controls.Add(radBtnHorDir);
            panelDir.Controls.Add(radBtnVerDir);
            panelDir.Location = new System.Drawing.Point(190, 40);
            panelDir.Name = "panelDir";
            panelDir.Size = new System.Drawing.Size(250, 30);

            // radBtnZoom
            radBtnZoom.AutoSize = true;
            radBtnZoom.Location = new System.Drawing.Point(15, 85);
            radBtnZoom.Name = "radBtnZoom";
            radBtnZoom.Text = "缩放";
            radBtnZoom.CheckedChanged += radBtn_CheckedChange;

            // label4
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(35, 115);
            label4.Name = "label4";
            label4.Text = "缩放比例(%)：";

            // numericZoom
            numericZoom.Enabled = false;
            numericZoom.Location = new System.Drawing.Point(130, 112);
            numericZoom.Minimum = 1;
            numericZoom.Maximum = 100;
            numericZoom.Value = 50;
            numericZoom.Name = "numericZoom";
            numericZoom.Size = new System.Drawing.Size(80, 21);

            // grpImageSize
            grpImageSize.Controls.Add(radBtnFitSize);
            grpImageSize.Controls.Add(label2);
            grpImageSize.Controls.Add(txtPixelSize);
            grpImageSize.Controls.Add(panelDir);
            grpImageSize.Controls.Add(radBtnZoom);
            grpImageSize.Controls.Add(label4);
            grpImageSize.Controls.Add(numericZoom);
            grpImageSize.Location = new System.Drawing.Point(12, 45);
            grpImageSize.Name = "grpImageSize";
            grpImageSize.Size = new System.Drawing.Size(459, 150);
            grpImageSize.Text = "图像尺寸";

            // label5
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(15, 25);
            label5.Name = "label5";
            label5.Text = "彩色视图：";

            // cmbColorView
            cmbColorView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbColorView.Location = new System.Drawing.Point(100, 22);
            cmbColorView.Name = "cmbColorView";
            cmbColorView.Size = new System.Drawing.Size(200, 20);

            // label6
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(15, 55);
            label6.Name = "label6";
            label6.Text = "无色视图：";

            // cmbNoColorView
            cmbNoColorView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbNoColorView.Location = new System.Drawing.Point(100, 52);
            cmbNoColorView.Name = "cmbNoColorView";
            cmbNoColorView.Size = new System.Drawing.Size(200, 20);

            // label7
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(15, 85);
            label7.Name = "label7";
            label7.Text = "图像质量：";

            // cmbImageQuality
            cmbImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbImageQuality.Location = new System.Drawing.Point(100, 82);
            cmbImageQuality.Name = "cmbImageQuality";
            cmbImageQuality.Size = new System.Drawing.Size(200, 20);

            // btnSelectView
            btnSelectView.Location = new System.Drawing.Point(320, 20);
            btnSelectView.Name = "btnSelectView";
            btnSelectView.Size = new System.Drawing.Size(120, 23);
            btnSelectView.Text = "选择视图";
            btnSelectView.UseVisualStyleBackColor = true;
            btnSelectView.Click += btnSelectView_Click;

            // chkWeb
            chkWeb.AutoSize = true;
            chkWeb.Location = new System.Drawing.Point(320, 84);
            chkWeb.Name = "chkWeb";
            chkWeb.Text = "网络格式";
            chkWeb.UseVisualStyleBackColor = true;

            // grpImageFormat
            grpImageFormat.Controls.Add(label5);
            grpImageFormat.Controls.Add(cmbColorView);
            grpImageFormat.Controls.Add(label6);
            grpImageFormat.Controls.Add(cmbNoColorView);
            grpImageFormat.Controls.Add(label7);
            grpImageFormat.Controls.Add(cmbImageQuality);
            grpImageFormat.Controls.Add(btnSelectView);
            grpImageFormat.Controls.Add(chkWeb);
            grpImageFormat.Location = new System.Drawing.Point(12, 205);
            grpImageFormat.Name = "grpImageFormat";
            grpImageFormat.Size = new System.Drawing.Size(459, 120);
            grpImageFormat.Text = "图像格式";

            // btnExport
            btnExport.Location = new System.Drawing.Point(315, 335);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(75, 23);
            btnExport.Text = "导出";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;

            // btnCancel
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(396, 335);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;

            // BatchExportImageForm
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(483, 370);
            Controls.Add(label1);
            Controls.Add(txtFileName);
            Controls.Add(btnBrowse);
            Controls.Add(grpImageSize);
            Controls.Add(grpImageFormat);
            Controls.Add(btnExport);
            Controls.Add(btnCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "BatchExportImageForm";
            Text = "批量导出图片";
            Load += BatchExportImageForm_Load;

            grpImageSize.ResumeLayout(false);
            grpImageSize.PerformLayout();
            panelDir.ResumeLayout(false);
            panelDir.PerformLayout();
            grpImageFormat.ResumeLayout(false);
            grpImageFormat.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion // Helper methods

        #region Private Fields
        private readonly ExportViewToImageManager _exportImageManager;
        /// <summary>
        /// Validates controls and reports errors through dataErrorProvider.
        /// </summary>
        private readonly ControlValidator _cv;
        readonly Document _doc;
        /// <summary>
        /// Set only by an export click that the manager accepted.
        /// </summary>
        private ICollection<View> _exportedViews;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider dataErrorProvider;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.GroupBox grpImageSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericZoom;
        private System.Windows.Forms.Panel panelDir;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radBtnHorDir;
        private System.Windows.Forms.RadioButton radBtnVerDir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPixelSize;
        private System.Windows.Forms.RadioButton radBtnZoom;
        private System.Windows.Forms.RadioButton radBtnFitSize;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpImageFormat;
        private System.Windows.Forms.ComboBox cmbNoColorView;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbImageQuality;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbColorView;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectView;
        private System.Windows.Forms.CheckBox chkWeb;
        #endregion
    }
}
