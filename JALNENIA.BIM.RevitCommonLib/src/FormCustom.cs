/*
 * Dialog that asks for a custom column's name. On OK it rejects an empty or number-like name and
 * replaces CustomColumn with a new visible text-type custom column that keeps the previous
 * FieldName. UserDef converts that column to a CustomFieldDef through LitJsonUtility.CopyAs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 自定义列添加窗口
    /// </summary>
    public class FormCustom : Form
    {
        /// <summary>
        /// Load fills the name box from CustomColumn only when this is true; the constructor sets
        /// it to false.
        /// </summary>
        private bool _bEdit;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCalcle;
        private System.Windows.Forms.TextBox txtFieldName;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FormCustom()
        {
            InitializeComponent();
            _bEdit = false;
        }

        /// <summary>
        /// 表格定义窗口调用：编辑给定的自定义列。
        /// </summary>
        public FormCustom(LZColumnDefine column) : this()
        {
            // The column given here supplies the FieldName that btnOK carries over.
            CustomColumn = column;
        }

        public LZColumnDefine CustomColumn { get; set; }

        /// <summary>
        /// 确定后的自定义列。
        /// </summary>
        public CustomFieldDef UserDef
        {
            // Converted from CustomColumn on each read, so read it after OK to get the new column.
            get { return LitJsonUtility.CopyAs<CustomFieldDef>(CustomColumn); }
        }

        #region EVENT

        private void FormCustom_Load(object sender, EventArgs e)
        {
            if (true == _bEdit)
            {
                this.txtFieldName.Text = CustomColumn.DisplayName;
            }
        }

        /// <summary>
        /// The empty check uses the untrimmed text; the stored name is trimmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.txtFieldName.Text == "")
            {
                MessageBox.Show("自定义列名字不可为空!");
                return;
            }
            // Matches an optional sign, digits, at most one dot and digits. "12", "-3.5", "." and
            // "+" are all rejected as names.
            string StrPreg = @"^[+-]?\d*[.]?\d*$";
            var regex = new Regex(StrPreg);
            // The test runs on the untrimmed text: " 12" does not match because of the leading
            // space, so it passes and is stored as "12".
            if (regex.IsMatch(txtFieldName.Text))
            {
                MessageBox.Show("请更改自定义列的字段名！\r\n列字段名不能为数字!");
                return;
            }
            LZColumnDefine colCustom = new LZColumnDefine();
            // CustomColumn must be set by the caller before OK, since its FieldName is carried
            // over.
            colCustom.FieldName = CustomColumn.FieldName;
            colCustom.DisplayName = this.txtFieldName.Text.Trim();
            colCustom.ColumnDataType = FieldDataType.文本类型;
            colCustom.ColumnType = FieldType.CalcCustomCol;
            colCustom.ColumnVisual = true;
            // Replaces, rather than edits, the column passed to the constructor.
            CustomColumn = colCustom;

            // Under ShowDialog, setting DialogResult closes the form, so no Close call is needed.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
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

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 15);
            this.label3.Name = "label3";
            this.label3.Text = "列名称:";
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(80, 12);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(200, 21);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(124, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCalcle
            // 
            this.btnCalcle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCalcle.Location = new System.Drawing.Point(205, 50);
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.Size = new System.Drawing.Size(75, 23);
            this.btnCalcle.Text = "取消";
            // 
            // FormCustom
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCalcle;
            this.ClientSize = new System.Drawing.Size(294, 87);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFieldName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCalcle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCustom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自定义列";
            this.Load += new System.EventHandler(this.FormCustom_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
