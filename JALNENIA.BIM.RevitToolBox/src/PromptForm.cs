using System;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 门窗大样的生成方式：按选择（当前图例）或按项目（全部图例）
    /// </summary>
    public class PromptForm : RevitToolFormBase
    {
        private RadioButton rdbSelect;
        private RadioButton rdbDocument;
        private Button btnOK;
        private Button btnCancel;

        public PromptForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 0：选择生成大样；1：项目中生成大样
        /// </summary>
        public int RdbType
        {
            get { return this.rdbSelect.Checked ? 0 : 1; }
        }

        private void InitializeComponent()
        {
            this.rdbSelect = new RadioButton();
            this.rdbDocument = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // rdbSelect
            // 
            this.rdbSelect.Checked = true;
            this.rdbSelect.Location = new System.Drawing.Point(16, 12);
            this.rdbSelect.Name = "rdbSelect";
            this.rdbSelect.Size = new System.Drawing.Size(200, 24);
            this.rdbSelect.Text = "选择生成大样（当前图例）";
            // 
            // rdbDocument
            // 
            this.rdbDocument.Location = new System.Drawing.Point(16, 40);
            this.rdbDocument.Name = "rdbDocument";
            this.rdbDocument.Size = new System.Drawing.Size(200, 24);
            this.rdbDocument.Text = "项目中生成大样（全部图例）";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(40, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(130, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            // 
            // PromptForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 112);
            this.Controls.Add(this.rdbSelect);
            this.Controls.Add(this.rdbDocument);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "门窗大样";
            this.ResumeLayout(false);
        }
    }
}
