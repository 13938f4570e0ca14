using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Dialog that builds one summary column, either from a single chosen field or from a checked
    /// expression, and appends it to SelColumnList.
    /// </summary>
    public class FormTongji : Form
    {
        bool _bEdit = false;

        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxTongjiType;
        private Label label2;
        private ComboBox comboBoxTongjiField;
        private Button btnCalcle;
        private Button btnOK;
        private Label label3;
        private TextBox txtFieldName;

        /// <summary>
        /// 使用默认统计方式
        /// </summary>
        public FormTongji()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用定制统计方式
        /// </summary>
        public FormTongji(string[] categoryNames)
        {
            InitializeComponent();
        }
        /// <summary>
        /// 表格定义窗口调用：column 为预选的统计列（新建时为 null）。
        /// </summary>
        public FormTongji(Autodesk.Revit.DB.Document doc, LZColumnDefine column)
        {
            InitializeComponent();
            TongjiColumn = column;
        }

        /// <summary>
        /// 确定后的统计列。
        /// </summary>
        public TongjiFieldDef UserDef
        {
            get { return LitJsonUtility.CopyAs<TongjiFieldDef>(TongjiColumn); }
        }

        /// <summary>
        /// Must be set before the dialog loads: both Load and OK filter it, and OK appends the new
        /// column to it.
        /// </summary>
        public List<LZColumnDefine> SelColumnList { get; set; }
        /// <summary>
        /// On load, a non-null value preselects its type and field. On OK it is replaced by the
        /// newly built column.
        /// </summary>
        public LZColumnDefine TongjiColumn { get; set; }

        private void FormTongji_Load(object sender, EventArgs e)
        {
            this.comboBoxTongjiType.Items.Clear();
            var type0 = LZDataDefine.GetTongjiNames();
            var type1 = new string[] { "计数", "表达式", "表格" };
            // The third type entry is added only when _bEdit is true.
            for (var i = 0; i < 3; i++)
            {
                //在【增加参数到项目】中，不需要最后一项【统计表格】
                if (!_bEdit && i == 2)
                {
                    continue;
                }
                this.comboBoxTongjiType.Items.Add(type1[i]);
            }
            this.comboBoxTongjiField.Items.Clear();

            //限定字段列表必须是已被选择的字段列表
            var relList = SelColumnList.FindAll(c => c.FieldType != FieldType.Formula && c.TongjiType == TJType.TJ_Nothing);
            var fileds = relList.ConvertAll<string>(c => c.Caption);
            this.comboBoxTongjiField.Items.AddRange(fileds.ToArray());

            var col = TongjiColumn;
            if (col != null)
            {
                // With no candidate fields, the column's own caption is added so that SelectedItem
                // can show it.
                if (comboBoxTongjiField.Items.Count == 0)
                {
                    comboBoxTongjiField.Items.Add(col.Caption);
                }
                comboBoxTongjiField.SelectedItem = col.Caption;

                // Type combo index 1 is expression; the table entry is found by its name, so a
                // table column leaves no type selected while that entry is not offered. TJ_Nothing
                // is read as an expression column.
                if (col.TongjiType == TJType.TJ_TABLE)
                {
                    this.comboBoxTongjiType.SelectedIndex = comboBoxTongjiType.FindString(type1[2]);
                }
                else if (col.TongjiType == TJType.TJ_Nothing)
                {
                    this.comboBoxTongjiType.SelectedIndex = 1;
                    txtFieldName.Text = col.CalcExpression;
                }
                else
                {
                    // The enum value indexes GetTongjiNames. FindString returns -1 when that name
                    // is not in the combo, which leaves no type selected.
                    comboBoxTongjiType.SelectedIndex = comboBoxTongjiType.FindString(type0[(int)col.TongjiType]);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var strSelected = this.comboBoxTongjiField.SelectedItem == null ? "" : this.comboBoxTongjiField.SelectedItem.ToString();
            var rel1 = SelColumnList.FindAll(c => c.FieldType != FieldType.Formula && c.TongjiType == TJType.TJ_Nothing);
            var rlList = rel1.ConvertAll<string>(c => c.Caption);
            var col = new LZColumnDefine();
            if (this.comboBoxTongjiType.SelectedIndex == 1)  //表达式统计
            {
                col.CalcExpression = txtFieldName.Text;
                // Expression parameters are checked against field captions, not column names.
                var exp = new LZCalcEngine(col.CalcExpression, FieldType.Number, rlList);
                if (!exp.CalcIsOK)
                {
                    MessageBox.Show("统计表达式有误，请修改后再添加。");
                    return;
                }
                col.CalcParametersList = new List<string>(exp.ParameterNameList);
                col.ExtDataType = ExtDataType.Other;
            }
            else
            {
                // Any mode other than expression uses the bare field caption as both the
                // expression and its only parameter.
                col.CalcExpression = strSelected;
                col.CalcParametersList = new List<string>(new string[] {strSelected});
                col.ExtDataType = ExtDataType.Other;
            }
            col.FieldType = FieldType.Formula;
            col.Caption = col.CalcExpression;
            col.ColumnName = Nd.ECNameToEN(col.Caption);
            // The type is stored as Load reads it back: an expression as TJ_Nothing, any other
            // choice by its name's index in GetTongjiNames, so 计数 is kept as 4.
            col.TongjiType = this.comboBoxTongjiType.SelectedIndex == 1 ? TJType.TJ_Nothing : (TJType)Array.IndexOf(LZDataDefine.GetTongjiNames(), this.comboBoxTongjiType.Text);
            // On a ColumnName clash, the first six of the 32 hex digits of a new GUID are
            // appended, e.g. "ab12cd".
            if (SelColumnList.Find(c=>c.ColumnName == col.ColumnName) != null)
            {
                col.ColumnName += Guid.NewGuid().ToString("N").Substring(0, 6);
            }
            SelColumnList.Add(col);
            TongjiColumn = col;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private void comboBoxTongjiType_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            if (comboBoxTongjiType.SelectedIndex == 1)  //表达式统计
            {
                label2.Visible = false;
                comboBoxTongjiField.Visible = false;
                label3.Visible = true;
                txtFieldName.Visible = true;
            }
            else
            {
                label2.Visible = true;
                comboBoxTongjiField.Visible = true;
                label3.Visible = false;
                txtFieldName.Visible = false;
            }
            // OK stays disabled whenever there are no candidate fields, even in expression mode.
            if (comboBoxTongjiField.Items.Count == 0)
            {
                btnOK.Enabled = false;
            }
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxTongjiType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxTongjiField = new System.Windows.Forms.ComboBox();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "统计方式：";
            // 
            // comboBoxTongjiType
            // 
            this.comboBoxTongjiType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTongjiType.FormattingEnabled = true;
            this.comboBoxTongjiType.Location = new System.Drawing.Point(90, 12);
            this.comboBoxTongjiType.Name = "comboBoxTongjiType";
            this.comboBoxTongjiType.Size = new System.Drawing.Size(200, 20);
            this.comboBoxTongjiType.TabIndex = 1;
            this.comboBoxTongjiType.SelectedIndexChanged += new System.EventHandler(this.comboBoxTongjiType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "统计字段：";
            // 
            // comboBoxTongjiField
            // 
            this.comboBoxTongjiField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTongjiField.FormattingEnabled = true;
            this.comboBoxTongjiField.Location = new System.Drawing.Point(90, 42);
            this.comboBoxTongjiField.Name = "comboBoxTongjiField";
            this.comboBoxTongjiField.Size = new System.Drawing.Size(200, 20);
            this.comboBoxTongjiField.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "统计表达式：";
            this.label3.Visible = false;
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(90, 42);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(200, 21);
            this.txtFieldName.TabIndex = 5;
            this.txtFieldName.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(134, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCalcle
            // 
            this.btnCalcle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCalcle.Location = new System.Drawing.Point(215, 80);
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.Size = new System.Drawing.Size(75, 23);
            this.btnCalcle.TabIndex = 7;
            this.btnCalcle.Text = "取消";
            this.btnCalcle.UseVisualStyleBackColor = true;
            // 
            // FormTongji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCalcle;
            this.ClientSize = new System.Drawing.Size(304, 115);
            this.Controls.Add(this.txtFieldName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCalcle);
            this.Controls.Add(this.comboBoxTongjiField);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxTongjiType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTongji";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "统计";
            this.Load += new System.EventHandler(this.FormTongji_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }  //for class
}
