using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    partial class FilterForm
    {
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;

        #region 窗体初始化
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnAllNot = new System.Windows.Forms.Button();
            this.btnExpand = new System.Windows.Forms.Button();
            this.btnCollapse = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancl = new System.Windows.Forms.Button();
            this.lbSel = new System.Windows.Forms.Label();
            this.lbSelTotal = new System.Windows.Forms.Label();
            this.tlvSelection = new JALNENIA.BIM.RevitCommonLib.TreeListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.chkDoShow = new System.Windows.Forms.CheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdParameter = new System.Windows.Forms.RadioButton();
            this.rdSymbol = new System.Windows.Forms.RadioButton();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lvParameter = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbSel
            // 
            this.lbSel.AutoSize = true;
            this.lbSel.Location = new System.Drawing.Point(12, 9);
            this.lbSel.Name = "lbSel";
            this.lbSel.Text = "选择集：";
            // 
            // lbSelTotal
            // 
            this.lbSelTotal.AutoSize = true;
            this.lbSelTotal.Location = new System.Drawing.Point(70, 9);
            this.lbSelTotal.Name = "lbSelTotal";
            // 
            // tlvSelection
            // 
            this.tlvSelection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader5 });
            this.tlvSelection.Location = new System.Drawing.Point(12, 28);
            this.tlvSelection.Name = "tlvSelection";
            this.tlvSelection.Size = new System.Drawing.Size(573, 200);
            this.tlvSelection.TabIndex = 0;
            this.tlvSelection.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.tlvSelection_ItemChecked);
            this.tlvSelection.SelectedIndexChanged += new System.EventHandler(this.tlvSelection_SelectedIndexChanged);
            this.tlvSelection.AfterExpand += this.tlvSelection_AfterExpand;
            this.tlvSelection.AfterCollapse += this.tlvSelection_AfterCollapse;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "分组";
            this.columnHeader5.Width = 550;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(591, 28);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(75, 23);
            this.btnAll.Text = "全部类别";
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnAllNot
            // 
            this.btnAllNot.Location = new System.Drawing.Point(591, 57);
            this.btnAllNot.Name = "btnAllNot";
            this.btnAllNot.Size = new System.Drawing.Size(75, 23);
            this.btnAllNot.Text = "全不选";
            this.btnAllNot.Click += new System.EventHandler(this.btnAllNot_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(591, 86);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(75, 23);
            this.btnExpand.Text = "展开";
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Location = new System.Drawing.Point(591, 115);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(75, 23);
            this.btnCollapse.Text = "折叠";
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // chkDoShow
            // 
            this.chkDoShow.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkDoShow.AutoCheck = false;
            this.chkDoShow.ImageList = this.imageList1;
            this.chkDoShow.Location = new System.Drawing.Point(591, 144);
            this.chkDoShow.Name = "chkDoShow";
            this.chkDoShow.Size = new System.Drawing.Size(75, 23);
            this.chkDoShow.Text = "当前视图";
            this.chkDoShow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdSymbol);
            this.groupBox2.Controls.Add(this.rdParameter);
            this.groupBox2.Controls.Add(this.btnRefresh);
            this.groupBox2.Location = new System.Drawing.Point(12, 234);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(573, 45);
            this.groupBox2.Text = "统计方式";
            // 
            // rdSymbol
            // 
            this.rdSymbol.AutoSize = true;
            this.rdSymbol.Checked = true;
            this.rdSymbol.Location = new System.Drawing.Point(10, 18);
            this.rdSymbol.Name = "rdSymbol";
            this.rdSymbol.Text = "按类型";
            this.rdSymbol.CheckedChanged += new System.EventHandler(this.rdSymbol_CheckedChanged);
            // 
            // rdParameter
            // 
            this.rdParameter.AutoSize = true;
            this.rdParameter.Location = new System.Drawing.Point(100, 18);
            this.rdParameter.Name = "rdParameter";
            this.rdParameter.Text = "按族";
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefresh.Location = new System.Drawing.Point(540, 14);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(25, 25);
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lvParameter
            // 
            this.lvParameter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4 });
            this.lvParameter.Location = new System.Drawing.Point(12, 285);
            this.lvParameter.Name = "lvParameter";
            this.lvParameter.Size = new System.Drawing.Size(678, 200);
            this.lvParameter.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "参数值";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "当前图元";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "共享";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "类型";
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(453, 495);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.Text = "确定";
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(534, 495);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.Text = "应用";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancl
            // 
            this.btnCancl.Location = new System.Drawing.Point(615, 495);
            this.btnCancl.Name = "btnCancl";
            this.btnCancl.Size = new System.Drawing.Size(75, 23);
            this.btnCancl.Text = "取消";
            this.btnCancl.Click += new System.EventHandler(this.btnCancl_Click);
            // 
            // FilterForm
            // 
            this.ClientSize = new System.Drawing.Size(702, 528);
            this.Controls.Add(this.lbSel);
            this.Controls.Add(this.lbSelTotal);
            this.Controls.Add(this.tlvSelection);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnAllNot);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.btnCollapse);
            this.Controls.Add(this.chkDoShow);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lvParameter);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancl);
            this.Name = "FilterForm";
            this.Text = "滤镜";
            this.Load += new System.EventHandler(this.FilterForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
