using JALNENIA.BIM.RevitCommonLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Edits the family library and work folder paths. Callers read them back through FamilyPath
    /// and WorkPath.
    /// </summary>
    public class FilePathForm : RevitToolFormBase
    {
        public FilePathForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Neither button changes the text boxes. The entered paths remain readable through the
            // properties after either one.
            Close();
        }

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePathForm_Load(object sender, EventArgs e)
        {
            Icon = Resources.IconEas;
        }

        /// <summary>
        /// 浏览按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFamilyPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            // Cancelling the folder dialog leaves the current text unchanged.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtFamilyPath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// 浏览按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWorkPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtWorkPath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// 公共族库路径
        /// </summary>
        public string FamilyPath
        {
            // Maps straight to the text box with no validation or trimming. Setting it before
            // showing the form pre-fills the box.
            get { return txtFamilyPath.Text; }
            set { txtFamilyPath.Text = value; }
        }

        /// <summary>
        /// 工作路径
        /// </summary>
        public string WorkPath
        {
            get { return txtWorkPath.Text; }
            set { txtWorkPath.Text = value; }
        }

        private System.ComponentModel.IContainer components = null;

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
            this.txtFamilyPath = new System.Windows.Forms.TextBox();
            this.btnFamilyPath = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWorkPath = new System.Windows.Forms.TextBox();
            this.btnWorkPath = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "公共族库路径";
            // 
            // txtFamilyPath
            // 
            this.txtFamilyPath.Location = new System.Drawing.Point(100, 12);
            this.txtFamilyPath.Name = "txtFamilyPath";
            this.txtFamilyPath.Size = new System.Drawing.Size(280, 21);
            // 
            // btnFamilyPath
            // 
            this.btnFamilyPath.Location = new System.Drawing.Point(386, 10);
            this.btnFamilyPath.Name = "btnFamilyPath";
            this.btnFamilyPath.Size = new System.Drawing.Size(75, 23);
            this.btnFamilyPath.Text = "浏览";
            this.btnFamilyPath.Click += new System.EventHandler(this.btnFamilyPath_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Name = "label2";
            this.label2.Text = "工作路径";
            // 
            // txtWorkPath
            // 
            this.txtWorkPath.Location = new System.Drawing.Point(100, 44);
            this.txtWorkPath.Name = "txtWorkPath";
            this.txtWorkPath.Size = new System.Drawing.Size(280, 21);
            // 
            // btnWorkPath
            // 
            this.btnWorkPath.Location = new System.Drawing.Point(386, 42);
            this.btnWorkPath.Name = "btnWorkPath";
            this.btnWorkPath.Size = new System.Drawing.Size(75, 23);
            this.btnWorkPath.Text = "浏览";
            this.btnWorkPath.Click += new System.EventHandler(this.btnWorkPath_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(305, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确认";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(386, 80);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.Text = "取消";
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // FilePathForm
            // 
            this.ClientSize = new System.Drawing.Size(473, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFamilyPath);
            this.Controls.Add(this.btnFamilyPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtWorkPath);
            this.Controls.Add(this.btnWorkPath);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancle);
            this.Name = "FilePathForm";
            this.Load += new System.EventHandler(this.FilePathForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFamilyPath;
        private System.Windows.Forms.Button btnFamilyPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWorkPath;
        private System.Windows.Forms.Button btnWorkPath;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancle;
    }
}
