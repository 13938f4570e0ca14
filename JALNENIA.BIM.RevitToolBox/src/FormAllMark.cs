/*
 * Lists the document's linear dimension types in a sorted combo box and returns the chosen one
 * through DimType. The constructor fills the list and selects the first entry. The OK button
 * carries the dialog result, so a click ends the dialog without a separate handler.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DimensionType = Autodesk.Revit.DB.DimensionType;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Dialog that picks one dimension type for dimensioning all grids in one pass. ControlBox is
    /// off, so OK is the only close button.
    /// </summary>
    public class FormAllMark : RevitToolFormBase
    {
        /// <summary>
        /// Designer container, released only on an explicit dispose.
        /// </summary>
        private IContainer components;

        private Label lbMarkType;

        /// <summary>
        /// Sorted is on, so items are ordered by their display text and index 0 is the first entry
        /// in that order, not the first one collected.
        /// </summary>
        private AutoSizeComboBox autoCmbMarkType;

        private Button btnOk;

        /// <summary>
        /// 列出文档中的线性尺寸标注类型；窗体没有关闭按钮，确定按钮以OK关闭窗体
        /// </summary>
        public FormAllMark(Autodesk.Revit.DB.Document doc)
        {
            this.InitializeComponent();
            // Giving the button a DialogResult makes a click close a modal dialog with OK.
            this.btnOk.DialogResult = DialogResult.OK;
            foreach (DimensionType dimType in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(DimensionType)))
            {
                // Only linear styles are listed; types with any other style type are skipped.
                if (dimType.StyleType == Autodesk.Revit.DB.DimensionStyleType.Linear)
                {
                    this.autoCmbMarkType.Items.Add(new LZDimensionType(dimType));
                }
            }
            // With no linear types nothing is selected, and SelectedItem stays null.
            if (this.autoCmbMarkType.Items.Count > 0)
            {
                this.autoCmbMarkType.SelectedIndex = 0;
            }
        }

        public DimensionType DimType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The type is read only when the OK button's result is OK; otherwise null. An
                // empty selection would fail on the cast.
                DimensionType result;
                if (this.btnOk.DialogResult == DialogResult.OK)
                {
                    result = (this.autoCmbMarkType.SelectedItem as LZDimensionType).MDimensionType;
                }
                else
                {
                    result = null;
                }
                return result;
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
        /// The title bar has no control, maximize or minimize buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbMarkType = new Label();
            this.autoCmbMarkType = new AutoSizeComboBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            this.lbMarkType.AutoSize = true;
            this.lbMarkType.Location = new Point(9, 21);
            this.lbMarkType.Name = "lbMarkType";
            this.lbMarkType.Size = new Size(86, 15);
            this.lbMarkType.TabIndex = 0;
            this.lbMarkType.Text = "请选择双押类别";
            this.autoCmbMarkType.FormattingEnabled = true;
            this.autoCmbMarkType.Location = new Point(108, 18);
            this.autoCmbMarkType.Name = "autoCmbMarkType";
            this.autoCmbMarkType.Size = new Size(356, 23);
            this.autoCmbMarkType.Sorted = true;
            this.autoCmbMarkType.TabIndex = 1;
            this.btnOk.Location = new Point(189, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(7f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(493, 120);
            base.ControlBox = false;
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.autoCmbMarkType);
            base.Controls.Add(this.lbMarkType);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAllMark";
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "整体轴网双押";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
