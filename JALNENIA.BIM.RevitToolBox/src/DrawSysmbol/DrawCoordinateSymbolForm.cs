/*
 * Dialog that collects the settings for a coordinate symbol: survey or design coordinates, an
 * optional fixed angle, the arrowhead type, the precision, the text note type and the north angle.
 * The constructors only store the arrowhead and text note type lists, the UIApplication one
 * gathering them from the active document, and Load binds them to the combo boxes. It also binds a
 * fixed 0 to 3 precision list. The dialog closes with OK when btnOK finds DataIsRight true, or at
 * once from btnSelectNorth with the north angle text set to -1. The caller then reads the
 * read-only properties. X has a public setter and is not assigned here, and XDesignation formats
 * it in metres.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox.DrawSysmbol
{
    public class DrawCoordinateSymbolForm : RevitToolFormBase
    {
        List<ElementType> arrowHeadStyleList;//引用符号列表

        List<TextNoteType> textNoteTypeList;//文字类型样式

        ControlValidator cv;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radSurCoord;
        private System.Windows.Forms.RadioButton radConStrCoord;
        private System.Windows.Forms.CheckBox chkGDJD;
        private AutoSizeComboBox cmbGDJD;
        private System.Windows.Forms.Label label3;
        private AutoSizeComboBox cmbArrowHeadStyle;
        private AutoSizeComboBox cmbSymPre;
        private System.Windows.Forms.Label label5;
        private AutoSizeComboBox cmbWordType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtNorthAngle;
        private System.Windows.Forms.Button btnSelectNorth;
        private System.Windows.Forms.Button btnSelectAngle;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCanCel;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        #region 符号的构造、属性、初始化操作

        public bool IsSurCoord
        {
            get { return this.radSurCoord.Checked; }
        }

        public bool IsConStrCoord
        {
            get { return this.radConStrCoord.Checked; }
        }

        public bool IsFixedAngel
        {
            get { return this.chkGDJD.Checked; }
        }

        public float FixedAngel
        {
            // The entered angle is returned as chosen, so the list entry "0.0" yields 0.
            get { return float.Parse(this.cmbGDJD.Text); }
        }

        /// <summary>
        /// Reads the Key of the selected precision pair, 0 to 3, which XDesignation appends to the
        /// "F" format; before Load binds the list SelectedValue is null and Convert.ToInt32 gives
        /// 0.
        /// </summary>
        public int SymbolPrecision
        {
            get { return Convert.ToInt32(this.cmbSymPre.SelectedValue); }
        }

        /// <summary>
        /// With ValueMember set to Id in Load, this and WordType return the selected type's
        /// ElementId as an object rather than the type itself; TextNoteTypeChoice gives the type.
        /// </summary>
        public object ArrowHeadStyle
        {
            get { return this.cmbArrowHeadStyle.SelectedValue; }
        }

        public object WordType
        {
            get { return this.cmbWordType.SelectedValue; }
        }

        /// <summary>
        /// Parses the read-only north angle box, which Load fills from GV.Flip_Angle with one
        /// decimal and btnSelectNorth sets to -1.
        /// </summary>
        public float NorthAngel
        {
            get { return float.Parse(this.txtNorthAngle.Text); }
        }

        /// <summary>
        /// Passes only with one of the two coordinate radio buttons checked and a selection in each
        /// of the three combo boxes bound in Load; the fixed-angle combo and the north angle box
        /// are not part of this check.
        /// </summary>
        public bool DataIsRight
        {
            get
            {
                // The non-short-circuit & runs every validator, so all error marks are shown even
                // when an earlier check fails.
                return this.cv.ValidateAll() &
                    (this.radSurCoord.Checked || this.radConStrCoord.Checked) &
                    (this.cmbArrowHeadStyle.SelectedIndex != -1 && this.cmbWordType.SelectedIndex != -1 && this.cmbSymPre.SelectedIndex != -1);
            }
        }


        /// <summary>
        /// 引用符号对话框的静态方法，特殊的插入信息框
        /// </summary>
        /// <param name="listArwHeaSty">符号列表</param>
        /// <param name="listTxtNotType">文字列表</param>
        public DrawCoordinateSymbolForm(List<ElementType> listArwHeaSty, List<TextNoteType> listTxtNotType)
        {

            InitializeComponent();

            // The lists are only kept here and bound in Load, so they must be in place before the
            // form is shown.
            this.arrowHeadStyleList = listArwHeaSty;
            this.textNoteTypeList = listTxtNotType;

            // errorProvider1 is created inside InitializeComponent, so the validator can only be
            // built after that call.
            cv = new ControlValidator(errorProvider1, new IValidateRule<string>[] { new WordNumberValidateRule() });

            // None keeps the dialog open until a handler sets a result.
            this.DialogResult = DialogResult.None;

        }


        /// <summary>
        /// 以当前文档的引用符号与文字类型打开对话框
        /// </summary>
        public DrawCoordinateSymbolForm(UIApplication uiApp)
            : this(new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(ElementType)).Cast<ElementType>().Where(t => t.Name.EndsWith("号线头箭")).ToList(),
                   new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList())
        {
        }

        //选中测量或设计坐标时绘制坐标标记
        public bool IsLocator
        {
            get { return this.IsSurCoord || this.IsConStrCoord; }
        }

        //对话框不选盘，0为不放置
        public int TypeOfCir
        {
            get { return 0; }
        }

        public DrawCoordinateSymbolType TypeOfChoice
        {
            get { return DrawCoordinateSymbolType.CoorDination; }
        }

        //拾取点的X值（英尺）
        public double X { get; set; }

        public TextNoteType TextNoteTypeChoice
        {
            get { return this.cmbWordType.SelectedItem as TextNoteType; }
        }

        //测量坐标标X，设计坐标标A
        public string XAxiosTipText
        {
            // The result has one {0} slot; with "3.05" it formats to "X=3.05" for survey or
            // "A=3.05" otherwise, including when neither radio button is checked.
            get { return this.IsSurCoord ? "X={0}" : "A={0}"; }
        }

        //X值按米和所选精度
        public string XDesignation
        {
            // For example X = 10 feet gives 10 * 304.8 / 1000 = 3.048 m, shown as "3.05" at
            // precision 2 or "3" at precision 0.
            get { return (this.X * 304.8 / 1000).ToString("F" + this.SymbolPrecision); }
        }

        public List<ElementId> listEleId { get; set; }

        //加载 插入测量符号信息 对话框
        private void DrawSysmbol3Form_Load(object sender, EventArgs e)
        {
            this.Center(null);

            //绑定测量符号精度 下拉列表
            List<KeyValuePair<int, string>> listPre = new List<KeyValuePair<int, string>>();
            // The keys 0 to 3 are what SymbolPrecision returns.
            listPre.Add(new KeyValuePair<int, string>(0, "0位小数"));
            listPre.Add(new KeyValuePair<int, string>(1, "1位小数"));
            listPre.Add(new KeyValuePair<int, string>(2, "2位小数"));
            listPre.Add(new KeyValuePair<int, string>(3, "3位小数"));
            cmbSymPre.DataSource = listPre;
            this.cmbSymPre.ValueMember = "Key";
            this.cmbSymPre.DisplayMember = "Value";


            //绑定引用符号列表 下拉列表
            this.cmbArrowHeadStyle.DataSource = this.arrowHeadStyleList;
            this.cmbArrowHeadStyle.ValueMember = "Id";
            this.cmbArrowHeadStyle.DisplayMember = "Name";

            //绑定文字类型列表 下拉列表
            this.cmbWordType.DataSource = this.textNoteTypeList;
            this.cmbWordType.ValueMember = "Id";
            this.cmbWordType.DisplayMember = "Name";

            //设置调整指北针对话框的值
            this.txtNorthAngle.Text = GV.Flip_Angle.ToString("0.0");

        }

        /// <summary>
        /// The fixed-angle combo starts disabled in the designer and is enabled only while the box
        /// is checked; FixedAngel reads its text either way.
        /// </summary>
        private void chkGDJD_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkGDJD.Checked)
            {
                this.cmbGDJD.Enabled = true;
            }
            else { this.cmbGDJD.Enabled = false; }
        }
        #endregion
        #region 校验后的操作

        private void btnSelectNorth_Click(object sender, EventArgs e)
        {
            // -1 signals that the north direction is to be picked, and the dialog closes with OK
            // without running validation.
            this.txtNorthAngle.Text = "-1";
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// btnOK is the form's AcceptButton, so pressing Enter runs this check too; an OK result
        /// closes the modal dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.DataIsRight)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // None keeps the form open when the data is invalid.
                this.DialogResult = DialogResult.None;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Survey coordinates start checked, the fixed-angle combo starts disabled with text 0.0
        /// and items 0.0 to 23.0, the north angle box is read-only, and btnCanCel closes with
        /// Cancel through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.radSurCoord = new System.Windows.Forms.RadioButton();
            this.radConStrCoord = new System.Windows.Forms.RadioButton();
            this.chkGDJD = new System.Windows.Forms.CheckBox();
            this.cmbGDJD = new AutoSizeComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbArrowHeadStyle = new AutoSizeComboBox();
            this.cmbSymPre = new AutoSizeComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbWordType = new AutoSizeComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtNorthAngle = new System.Windows.Forms.TextBox();
            this.btnSelectNorth = new System.Windows.Forms.Button();
            this.btnSelectAngle = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCanCel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(33, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "坐标系统划分";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radSurCoord
            // 
            this.radSurCoord.AutoSize = true;
            this.radSurCoord.Checked = true;
            this.radSurCoord.Location = new System.Drawing.Point(160, 16);
            this.radSurCoord.Name = "radSurCoord";
            this.radSurCoord.Size = new System.Drawing.Size(85, 17);
            this.radSurCoord.TabIndex = 1;
            this.radSurCoord.TabStop = true;
            this.radSurCoord.Text = "测量坐标值";
            this.radSurCoord.UseVisualStyleBackColor = true;
            // 
            // radConStrCoord
            // 
            this.radConStrCoord.AutoSize = true;
            this.radConStrCoord.Location = new System.Drawing.Point(160, 45);
            this.radConStrCoord.Name = "radConStrCoord";
            this.radConStrCoord.Size = new System.Drawing.Size(85, 17);
            this.radConStrCoord.TabIndex = 2;
            this.radConStrCoord.Text = "设计坐标值";
            this.radConStrCoord.UseVisualStyleBackColor = true;
            // 
            // chkGDJD
            // 
            this.chkGDJD.AutoSize = true;
            this.chkGDJD.Location = new System.Drawing.Point(33, 73);
            this.chkGDJD.Name = "chkGDJD";
            this.chkGDJD.Size = new System.Drawing.Size(122, 17);
            this.chkGDJD.TabIndex = 3;
            this.chkGDJD.Text = "使用固定角度值";
            this.chkGDJD.UseVisualStyleBackColor = true;
            this.chkGDJD.CheckedChanged += new System.EventHandler(this.chkGDJD_CheckedChanged);
            // 
            // cmbGDJD
            // 
            this.cmbGDJD.Enabled = false;
            this.cmbGDJD.FormattingEnabled = true;
            this.cmbGDJD.Items.AddRange(new object[] {
            "0.0",
            "1.0",
            "2.0",
            "3.0",
            "4.0",
            "5.0",
            "6.0",
            "7.0",
            "8.0",
            "9.0",
            "10.0",
            "11.0",
            "12.0",
            "13.0",
            "14.0",
            "15.0",
            "16.0",
            "17.0",
            "18.0",
            "19.0",
            "20.0",
            "21.0",
            "22.0",
            "23.0"});
            this.cmbGDJD.Location = new System.Drawing.Point(162, 72);
            this.cmbGDJD.Name = "cmbGDJD";
            this.cmbGDJD.Size = new System.Drawing.Size(83, 21);
            this.cmbGDJD.TabIndex = 4;
            this.cmbGDJD.Text = "0.0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(31, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "测量符号形状";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbArrowHeadStyle
            // 
            this.cmbArrowHeadStyle.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbArrowHeadStyle.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbArrowHeadStyle.Location = new System.Drawing.Point(162, 101);
            this.cmbArrowHeadStyle.Name = "cmbArrowHeadStyle";
            this.cmbArrowHeadStyle.Size = new System.Drawing.Size(83, 21);
            this.cmbArrowHeadStyle.TabIndex = 6;
            // 
            // cmbSymPre
            // 
            this.cmbSymPre.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbSymPre.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbSymPre.Location = new System.Drawing.Point(162, 131);
            this.cmbSymPre.Name = "cmbSymPre";
            this.cmbSymPre.Size = new System.Drawing.Size(83, 21);
            this.cmbSymPre.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(31, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(124, 20);
            this.label5.TabIndex = 7;
            this.label5.Text = "测量符号精度";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbWordType
            // 
            this.cmbWordType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbWordType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbWordType.Location = new System.Drawing.Point(162, 160);
            this.cmbWordType.Name = "cmbWordType";
            this.cmbWordType.Size = new System.Drawing.Size(83, 21);
            this.cmbWordType.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(31, 160);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(124, 20);
            this.label7.TabIndex = 9;
            this.label7.Text = "测量符号文字";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 188);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 21);
            this.label9.TabIndex = 13;
            this.label9.Text = "指北针指向角度";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNorthAngle
            // 
            this.txtNorthAngle.Location = new System.Drawing.Point(34, 215);
            this.txtNorthAngle.Name = "txtNorthAngle";
            this.txtNorthAngle.ReadOnly = true;
            this.txtNorthAngle.Size = new System.Drawing.Size(211, 20);
            this.txtNorthAngle.TabIndex = 12;
            // 
            // btnSelectNorth
            // 
            this.btnSelectNorth.Enabled = false;
            this.btnSelectNorth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelectNorth.Location = new System.Drawing.Point(81, 256);
            this.btnSelectNorth.Name = "btnSelectNorth";
            this.btnSelectNorth.Size = new System.Drawing.Size(103, 23);
            this.btnSelectNorth.TabIndex = 16;
            this.btnSelectNorth.Text = "选择指北针方向";
            this.btnSelectNorth.UseVisualStyleBackColor = true;
            this.btnSelectNorth.Click += new System.EventHandler(this.btnSelectNorth_Click);
            // 
            // btnSelectAngle
            // 
            this.btnSelectAngle.Enabled = false;
            this.btnSelectAngle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelectAngle.Location = new System.Drawing.Point(79, 512);
            this.btnSelectAngle.Name = "btnSelectAngle";
            this.btnSelectAngle.Size = new System.Drawing.Size(103, 23);
            this.btnSelectAngle.TabIndex = 15;
            this.btnSelectAngle.Text = "绘制夹角";
            this.btnSelectAngle.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(35, 285);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(103, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCanCel
            // 
            this.btnCanCel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCanCel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCanCel.Location = new System.Drawing.Point(125, 544);
            this.btnCanCel.Name = "btnCanCel";
            this.btnCanCel.Size = new System.Drawing.Size(103, 23);
            this.btnCanCel.TabIndex = 20;
            this.btnCanCel.Text = "取消";
            this.btnCanCel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DrawCoordinateSymbolForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(272, 324);
            this.Controls.Add(this.btnCanCel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSelectAngle);
            this.Controls.Add(this.btnSelectNorth);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtNorthAngle);
            this.Controls.Add(this.cmbWordType);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbSymPre);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbArrowHeadStyle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbGDJD);
            this.Controls.Add(this.chkGDJD);
            this.Controls.Add(this.radConStrCoord);
            this.Controls.Add(this.radSurCoord);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "DrawCoordinateSymbolForm";
            this.Text = "绘制测量符号";
            this.Load += new System.EventHandler(this.DrawSysmbol3Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
