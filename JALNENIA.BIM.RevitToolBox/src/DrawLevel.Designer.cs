using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AxLzAutoDxfLib;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class DrawLevel
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private LzDataGridViewLevel lzDGV_LevelData;
        private DataGridViewTextBoxColumn colLevelHead;
        private DataGridViewTextBoxColumn colStoryNumber;
        private DataGridViewTextBoxColumn colLevelValues;
        private Label lbLevel;
        private TextBox txt_Level;
        private Label lbStory;
        private TextBox txt_Story;
        private ListBox lstCenGao;
        private CheckBox chk_Left;
        private CheckBox chk_Right;
        private CheckBox chkLevelStyle;
        private Panel panel_holder;
        private LzComboBox cmbStyle;
        private Panel panel_View;
        private Button btnLevelNameSet;
        private Button btn_OK;
        private Button btn_Clean;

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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lzDGV_LevelData = new LzDataGridViewLevel();
            this.colLevelHead = new DataGridViewTextBoxColumn();
            this.colStoryNumber = new DataGridViewTextBoxColumn();
            this.colLevelValues = new DataGridViewTextBoxColumn();
            this.lbLevel = new Label();
            this.txt_Level = new TextBox();
            this.lbStory = new Label();
            this.txt_Story = new TextBox();
            this.lstCenGao = new ListBox();
            this.chk_Left = new CheckBox();
            this.chk_Right = new CheckBox();
            this.chkLevelStyle = new CheckBox();
            this.panel_holder = new Panel();
            this.cmbStyle = new LzComboBox();
            this.panel_View = new Panel();
            this.axLz_LevelView = new AxLzAutoDxf();
            this.btnLevelNameSet = new Button();
            this.btn_OK = new Button();
            this.btn_Clean = new Button();
            ((ISupportInitialize)(this.lzDGV_LevelData)).BeginInit();
            ((ISupportInitialize)(this.axLz_LevelView)).BeginInit();
            this.panel_holder.SuspendLayout();
            this.panel_View.SuspendLayout();
            this.SuspendLayout();
            // 
            // lzDGV_LevelData
            // 
            this.colLevelHead.HeaderText = "标高名称";
            this.colLevelHead.CellTemplate = new LzCell();
            this.colStoryNumber.HeaderText = "层高(m)";
            this.colStoryNumber.CellTemplate = new LzCell();
            this.colLevelValues.HeaderText = "标高(m)";
            this.colLevelValues.CellTemplate = new LzCell();
            this.lzDGV_LevelData.Columns.AddRange(new DataGridViewColumn[] { this.colLevelHead, this.colStoryNumber, this.colLevelValues });
            this.lzDGV_LevelData.AllowUserToAddRows = true;
            this.lzDGV_LevelData.AllowUserToDeleteRows = false;
            this.lzDGV_LevelData.EditMode = DataGridViewEditMode.EditOnEnter;
            this.lzDGV_LevelData.Location = new System.Drawing.Point(12, 12);
            this.lzDGV_LevelData.Name = "lzDGV_LevelData";
            this.lzDGV_LevelData.Size = new System.Drawing.Size(330, 260);
            this.lzDGV_LevelData.TabIndex = 0;
            this.lzDGV_LevelData.CellValueChanged += new DataGridViewCellEventHandler(this.EditCell);
            this.lzDGV_LevelData.ColumnValueChanged += new DataGridViewCellEventHandler(this.EditCell);
            // 
            // lbLevel / txt_Level：标高名称，逗号分隔
            // 
            this.lbLevel.AutoSize = true;
            this.lbLevel.Location = new System.Drawing.Point(12, 284);
            this.lbLevel.Text = "标高名称:";
            this.txt_Level.Location = new System.Drawing.Point(80, 280);
            this.txt_Level.Multiline = true;
            this.txt_Level.Name = "txt_Level";
            this.txt_Level.Size = new System.Drawing.Size(262, 40);
            this.txt_Level.TabIndex = 1;
            this.txt_Level.KeyPress += new KeyPressEventHandler(this.txt_Level_KeyPress);
            this.txt_Level.Leave += new System.EventHandler(this.txt_Level_Leave);
            // 
            // lbStory / txt_Story：层高，逗号分隔
            // 
            this.lbStory.AutoSize = true;
            this.lbStory.Location = new System.Drawing.Point(12, 334);
            this.lbStory.Text = "层高:";
            this.txt_Story.Location = new System.Drawing.Point(80, 330);
            this.txt_Story.Multiline = true;
            this.txt_Story.Name = "txt_Story";
            this.txt_Story.Size = new System.Drawing.Size(262, 40);
            this.txt_Story.TabIndex = 2;
            this.txt_Story.KeyPress += new KeyPressEventHandler(this.txt_Story_KeyPress);
            this.txt_Story.Leave += new System.EventHandler(this.txt_Story_Leave);
            this.txt_Story.MouseDown += new MouseEventHandler(this.txt_Story_MouseDown);
            // 
            // lstCenGao：常用层高
            // 
            this.lstCenGao.Location = new System.Drawing.Point(350, 330);
            this.lstCenGao.Name = "lstCenGao";
            this.lstCenGao.Size = new System.Drawing.Size(80, 100);
            this.lstCenGao.TabIndex = 3;
            this.lstCenGao.MouseClick += new MouseEventHandler(this.lstCenGao_MouseClick);
            // 
            // chk_Left / chk_Right：楼层符号在左端或右端
            // 
            this.chk_Left.AutoSize = true;
            this.chk_Left.Location = new System.Drawing.Point(12, 384);
            this.chk_Left.Name = "chk_Left";
            this.chk_Left.Text = "左侧符号";
            this.chk_Left.TabIndex = 4;
            this.chk_Left.CheckedChanged += new System.EventHandler(this.chk_Left_CheckedChanged);
            this.chk_Right.AutoSize = true;
            this.chk_Right.Checked = true;
            this.chk_Right.Location = new System.Drawing.Point(100, 384);
            this.chk_Right.Name = "chk_Right";
            this.chk_Right.Text = "右侧符号";
            this.chk_Right.TabIndex = 5;
            this.chk_Right.CheckedChanged += new System.EventHandler(this.chk_Right_CheckedChanged);
            // 
            // chkLevelStyle / panel_holder / cmbStyle：楼层符号风格
            // 
            this.chkLevelStyle.AutoSize = true;
            this.chkLevelStyle.Location = new System.Drawing.Point(12, 410);
            this.chkLevelStyle.Name = "chkLevelStyle";
            this.chkLevelStyle.Text = "复杂楼层符号";
            this.chkLevelStyle.TabIndex = 6;
            this.chkLevelStyle.CheckedChanged += new System.EventHandler(this.chkLevelStyle_CheckedChanged);
            this.panel_holder.Controls.Add(this.cmbStyle);
            this.panel_holder.Location = new System.Drawing.Point(120, 406);
            this.panel_holder.Name = "panel_holder";
            this.panel_holder.Size = new System.Drawing.Size(222, 26);
            this.panel_holder.Visible = false;
            this.cmbStyle.Location = new System.Drawing.Point(0, 2);
            this.cmbStyle.Name = "cmbStyle";
            this.cmbStyle.Size = new System.Drawing.Size(220, 20);
            this.cmbStyle.TabIndex = 7;
            this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
            // 
            // panel_View / axLz_LevelView：标高预览
            // 
            this.panel_View.BorderStyle = BorderStyle.FixedSingle;
            this.panel_View.Controls.Add(this.axLz_LevelView);
            this.panel_View.Location = new System.Drawing.Point(350, 12);
            this.panel_View.Name = "panel_View";
            this.panel_View.Size = new System.Drawing.Size(300, 310);
            this.axLz_LevelView.Dock = DockStyle.Fill;
            this.axLz_LevelView.Name = "axLz_LevelView";
            // 
            // btnLevelNameSet / btn_OK / btn_Clean
            // 
            this.btnLevelNameSet.Location = new System.Drawing.Point(440, 440);
            this.btnLevelNameSet.Name = "btnLevelNameSet";
            this.btnLevelNameSet.Size = new System.Drawing.Size(80, 25);
            this.btnLevelNameSet.TabIndex = 8;
            this.btnLevelNameSet.Text = "楼层命名";
            this.btnLevelNameSet.Click += new System.EventHandler(this.btnLevelNameSet_Click);
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(525, 440);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(60, 25);
            this.btn_OK.TabIndex = 9;
            this.btn_OK.Text = "确定";
            this.btn_Clean.Location = new System.Drawing.Point(590, 440);
            this.btn_Clean.Name = "btn_Clean";
            this.btn_Clean.Size = new System.Drawing.Size(60, 25);
            this.btn_Clean.TabIndex = 10;
            this.btn_Clean.Text = "关闭";
            this.btn_Clean.Click += new System.EventHandler(this.btn_Clean_Click);
            // 
            // DrawLevel
            // 
            this.AcceptButton = this.btn_OK;
            this.ClientSize = new System.Drawing.Size(662, 476);
            this.Controls.Add(this.lzDGV_LevelData);
            this.Controls.Add(this.lbLevel);
            this.Controls.Add(this.txt_Level);
            this.Controls.Add(this.lbStory);
            this.Controls.Add(this.txt_Story);
            this.Controls.Add(this.lstCenGao);
            this.Controls.Add(this.chk_Left);
            this.Controls.Add(this.chk_Right);
            this.Controls.Add(this.chkLevelStyle);
            this.Controls.Add(this.panel_holder);
            this.Controls.Add(this.panel_View);
            this.Controls.Add(this.btnLevelNameSet);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Clean);
            this.Name = "DrawLevel";
            this.Text = "绘制标高";
            this.Load += new System.EventHandler(this.DrawLevel_Load);
            this.Resize += new System.EventHandler(this.DrawLevel_Resize);
            ((ISupportInitialize)(this.lzDGV_LevelData)).EndInit();
            ((ISupportInitialize)(this.axLz_LevelView)).EndInit();
            this.panel_holder.ResumeLayout(false);
            this.panel_View.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
