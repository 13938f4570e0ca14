namespace JALNENIA.BIM.RevitCommonLib.CommonUI
{
    partial class FilePathForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtFamilyPath = new System.Windows.Forms.TextBox();
            this.btnFamilyPath = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "族文件路径";
            // 
            // txtFamilyPath
            // 
            this.txtFamilyPath.Location = new System.Drawing.Point(126, 19);
            this.txtFamilyPath.Name = "txtFamilyPath";
            this.txtFamilyPath.ReadOnly = true;
            this.txtFamilyPath.Size = new System.Drawing.Size(213, 21);
            this.txtFamilyPath.TabIndex = 1;
            // 
            // btnFamilyPath
            // 
            this.btnFamilyPath.Location = new System.Drawing.Point(359, 18);
            this.btnFamilyPath.Name = "btnFamilyPath";
            this.btnFamilyPath.Size = new System.Drawing.Size(96, 23);
            this.btnFamilyPath.TabIndex = 2;
            this.btnFamilyPath.Text = "浏览";
            this.btnFamilyPath.UseVisualStyleBackColor = true;
            this.btnFamilyPath.Click += new System.EventHandler(this.btnFamilyPath_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(239, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(97, 28);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FilePathForm
            // 
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(475, 117);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnFamilyPath);
            this.Controls.Add(this.txtFamilyPath);
            this.Controls.Add(this.label1);
            this.Name = "FilePathForm";
            this.Text = "设备管线布置参数";
            this.Load += new System.EventHandler(this.FilePathForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFamilyPath;
        private System.Windows.Forms.Button btnFamilyPath;
        private System.Windows.Forms.Button btnOK;
    }
}
