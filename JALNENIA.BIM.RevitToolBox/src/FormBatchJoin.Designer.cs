namespace JALNENIA.BIM.RevitToolBox
{
    partial class FormBatchJoin
    {
        /// <summary>
        /// 窗体控件：报告文件路径、浏览、预览、洞口预览表、差集信息、全选、全不选、批量开洞、取消
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbCheckReport = new System.Windows.Forms.Label();
            this.tbFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnCheckReport = new System.Windows.Forms.Button();
            this.displayGrid = new SourceGrid.Grid();
            this.lbJoinInfo = new System.Windows.Forms.ListBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectNull = new System.Windows.Forms.Button();
            this.btnJoin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.m_shrinkHelper = new JALNENIA.BIM.RevitCommonLib.ShrinkHelper(this, null);
            this.SuspendLayout();
            // 
            // lbCheckReport
            // 
            this.lbCheckReport.Location = new System.Drawing.Point(12, 15);
            this.lbCheckReport.Name = "lbCheckReport";
            this.lbCheckReport.Size = new System.Drawing.Size(70, 20);
            this.lbCheckReport.Text = "破洞报告：";
            // 
            // tbFilePath
            // 
            this.tbFilePath.Location = new System.Drawing.Point(85, 12);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.Size = new System.Drawing.Size(330, 21);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(425, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 25);
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnCheckReport
            // 
            this.btnCheckReport.Location = new System.Drawing.Point(510, 10);
            this.btnCheckReport.Name = "btnCheckReport";
            this.btnCheckReport.Size = new System.Drawing.Size(75, 25);
            this.btnCheckReport.Text = "预览";
            this.btnCheckReport.Click += new System.EventHandler(this.btnCheckReport_Click);
            // 
            // displayGrid
            // 
            this.displayGrid.Location = new System.Drawing.Point(12, 45);
            this.displayGrid.Name = "displayGrid";
            this.displayGrid.Size = new System.Drawing.Size(573, 260);
            this.displayGrid.Visible = false;
            // 
            // lbJoinInfo
            // 
            this.lbJoinInfo.Location = new System.Drawing.Point(12, 312);
            this.lbJoinInfo.Name = "lbJoinInfo";
            this.lbJoinInfo.Size = new System.Drawing.Size(573, 82);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Enabled = false;
            this.btnSelectAll.Location = new System.Drawing.Point(12, 405);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectNull
            // 
            this.btnSelectNull.Enabled = false;
            this.btnSelectNull.Location = new System.Drawing.Point(95, 405);
            this.btnSelectNull.Name = "btnSelectNull";
            this.btnSelectNull.Size = new System.Drawing.Size(75, 25);
            this.btnSelectNull.Text = "全不选";
            this.btnSelectNull.Click += new System.EventHandler(this.btnSelectNull_Click);
            // 
            // btnJoin
            // 
            this.btnJoin.Enabled = false;
            this.btnJoin.Location = new System.Drawing.Point(425, 405);
            this.btnJoin.Name = "btnJoin";
            this.btnJoin.Size = new System.Drawing.Size(75, 25);
            this.btnJoin.Text = "批量开洞";
            this.btnJoin.Click += new System.EventHandler(this.btnJoin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(510, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormBatchJoin
            // 
            this.ClientSize = new System.Drawing.Size(597, 442);
            this.Controls.Add(this.lbCheckReport);
            this.Controls.Add(this.tbFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnCheckReport);
            this.Controls.Add(this.displayGrid);
            this.Controls.Add(this.lbJoinInfo);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnSelectNull);
            this.Controls.Add(this.btnJoin);
            this.Controls.Add(this.btnCancel);
            this.Name = "FormBatchJoin";
            this.Text = "批量开洞";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
