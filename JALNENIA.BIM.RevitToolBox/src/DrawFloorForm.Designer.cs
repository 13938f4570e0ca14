using JALNENIA.BIM.RevitCommonLib;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class DrawFloorForm
    {
        public bool IsCreateStructural
        {
            get { return radSturcturalFloor.Checked; }
        }

        public JALNENIA.BIM.RevitCommonLib.ControlValidator Validator
        {
            get { return m_validator; }
        }

        public RevitModalLessEvent RVTModLessEvent { get; set; }

        public bool AlwaysTips
        {
            get { return chkTip.Checked; }
        }

        public FloorBoundaryType FloorBoundary
        {
            get { return m_floorBoundary; }
            private set { m_floorBoundary = value; }
        }

        public object FloorType
        {
            get { return cmbFloorType.SelectedItem; }
        }

        public object FloorLevel
        {
            get { return cmbFloorLevel.SelectedItem; }
        }

        public int FloorOffset
        {
            get { return int.Parse(txtOffset.Text); }
        }

        public InsertFloorMode InsertFloorModes { get; private set; }

        public bool SelfEsc { get; set; }

        public DrawFloorForm()
            : base("绘制楼板")
        {
            InitializeComponent();
            m_validator = new JALNENIA.BIM.RevitCommonLib.ControlValidator();
            this.SelfEsc = false;
        }

        public DrawFloorForm(Autodesk.Revit.UI.UIDocument uiDoc, string formName)
            : base(formName)
        {
            InitializeComponent();
            m_validator = new JALNENIA.BIM.RevitCommonLib.ControlValidator();
            m_doc = uiDoc.Document;
            m_uiDoc = uiDoc;
            this.SelfEsc = false;
        }

        private void InitializeUIData()
        {
            var floorTypes = new Autodesk.Revit.DB.FilteredElementCollector(m_doc)
                                                .OfClass(typeof(Autodesk.Revit.DB.FloorType)).Cast<Autodesk.Revit.DB.FloorType>().Where(
                                               ft => ft.GetCompoundStructure() != null).ToList();
            floorTypes.Sort((ft1, ft2) =>
            {
                if (ft1.FamilyName != ft2.FamilyName)
                    return ft1.FamilyName.CompareTo(ft2.FamilyName);
                else
                {
                    return ft1.Name.CompareTo(ft2.Name);
                }
            }
            );
            foreach (var walltype in floorTypes)
            {
                this.cmbFloorType.Items.Add(walltype.FamilyName + ":" + (walltype as Autodesk.Revit.DB.FloorType).Name);
            }
            this.cmbFloorType.SelectedIndex = 0;
            var curGenLevel = this.m_doc.ActiveView.GenLevel;
            var curLevelValue = curGenLevel != null ? curGenLevel.Elevation : double.MinValue;
            //符合特定高度所有标高
            var levels = from Autodesk.Revit.DB.Level level in new Autodesk.Revit.DB.FilteredElementCollector(this.m_doc).OfClass(typeof(Autodesk.Revit.DB.Level))
                         where level != null && level.Elevation > curLevelValue + 0.001
                         select level;
            //从小到大排序
            var sortLevels = from level in levels orderby level.Elevation ascending select level;
            foreach (var level in sortLevels)
            {
                this.cmbFloorLevel.Items.Add(level.Name);
            }
            if (cmbFloorLevel.Items.Count > 0)
                this.cmbFloorLevel.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IRevitInputValidatableSource container = m_validator;
            ValidatedControlData floorCombobox = container.AddValidatedControl(this.cmbFloorType);
            floorCombobox.AddCustomRule(this.cmbFloorType.SelectedItem != null, 0, "不能为空");
            ValidatedControlData floorOffset = container.AddValidatedControl(this.txtOffset);
            floorOffset.AddCustomRule(this.txtOffset.Text != "", 0, "不能为空");
            floorOffset.AddCustomRule(LZValidatePublicClass.isPositiveInteger(this.txtOffset.Text), 1, "必须是正整数！");
            //执行新的验证
            m_validator.RevitPerformValidation();
        }

        private void LineToFloorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void DrawFloorForm_Load(object sender, EventArgs e)
        {
            InitializeUIData();
        }

        private void radIneWall_CheckedChanged(object sender, EventArgs e)
        {
            if (radIneWall.Checked)
            {
                this.FloorBoundary = FloorBoundaryType.InnerWall;
            }
        }

        private void radMidWall_CheckedChanged(object sender, EventArgs e)
        {
            if (radMidWall.Checked)
            {
                this.FloorBoundary = FloorBoundaryType.MiddleWall;
            }
        }

        private void radOutWall_CheckedChanged(object sender, EventArgs e)
        {
            if (radOutWall.Checked)
            {
                this.FloorBoundary = FloorBoundaryType.OutWall;
            }
        }

        private void ilbInsertMode_Click(object sender, ImageListButtonEventArgs e)
        {
            switch (this.ilbInsertMode.SelectNo)
            {
                case 0:
                    InsertFloorModes = InsertFloorMode.AlwaysPrompt;
                    break;

                case 1:
                    InsertFloorModes = InsertFloorMode.SpecifiedFloorLevel;
                    break;

                case 2:
                    InsertFloorModes = InsertFloorMode.RoomAreaBoundary;
                    break;

                default:
                    InsertFloorModes = InsertFloorMode.AlwaysPrompt;
                    break;
            }
        }

        public void SetRoomFloorForm()
        {
            this.chkTip.Visible = false;
            this.ilbInsertMode.Enabled = false;
            this.ilbInsertMode.GenNoSelect().SelectNo = 2;
            this.ilbInsertMode.InitOldSelect();
            this.groupBox1.Visible = false;
            this.Text = "输入房间参数";
            this.radSturcturalFloor.Visible = false;
            this.radbuiltFloor.Visible = false;
            this.label1.Text = "选择基本墙定位线：";
            this.label2.Text = "选择基本楼板材质：";
            this.label3.Text = "填房间偏移量(mm):";
        }

        public void SetBeamWallColFloorForm()
        {
            this.label1.Text = "选择基本连线定位线：";
            this.label2.Text = "选择基本材料：";
            this.label3.Text = "填偏移量(mm):";
            this.radIneWall.Visible = false;
            this.radMidWall.Visible = false;
            this.radOutWall.Visible = false;
            this.ilbInsertMode.Visible = false;
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private Label label1;

        private AutoSizeComboBox cmbFloorType;

        private Label label2;

        private AutoSizeComboBox cmbFloorLevel;

        private Label label3;

        private WaterMarkTextBox txtOffset;

        private Button btnOK;

        private ErrorProvider errorProvider1;

        private CheckBox chkTip;

        private RadioButton radSturcturalFloor;

        private RadioButton radbuiltFloor;

        private GroupBox groupBox1;

        private RadioButton radOutWall;

        private RadioButton radMidWall;

        private RadioButton radIneWall;

        private ImageListButton ilbInsertMode;

        private ImageList iglSelectType;

        Autodesk.Revit.DB.Document m_doc;
        Autodesk.Revit.UI.UIDocument m_uiDoc;
        JALNENIA.BIM.RevitCommonLib.ControlValidator m_validator;
        private FloorBoundaryType m_floorBoundary;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawFloorForm));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbFloorType = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFloorLevel = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOffset = new JALNENIA.BIM.RevitCommonLib.WaterMarkTextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkTip = new System.Windows.Forms.CheckBox();
            this.radSturcturalFloor = new System.Windows.Forms.RadioButton();
            this.radbuiltFloor = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radOutWall = new System.Windows.Forms.RadioButton();
            this.radMidWall = new System.Windows.Forms.RadioButton();
            this.radIneWall = new System.Windows.Forms.RadioButton();
            this.ilbInsertMode = new JALNENIA.BIM.RevitToolBox.ImageListButton();
            this.iglSelectType = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择基本墙定位线:";
            // 
            // cmbFloorType
            // 
            this.cmbFloorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFloorType.FormattingEnabled = true;
            this.cmbFloorType.Location = new System.Drawing.Point(145, 52);
            this.cmbFloorType.Name = "cmbFloorType";
            this.cmbFloorType.Size = new System.Drawing.Size(158, 20);
            this.cmbFloorType.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "选择基本楼板材质：";
            // 
            // cmbFloorLevel
            // 
            this.cmbFloorLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFloorLevel.FormattingEnabled = true;
            this.cmbFloorLevel.Location = new System.Drawing.Point(145, 94);
            this.cmbFloorLevel.Name = "cmbFloorLevel";
            this.cmbFloorLevel.Size = new System.Drawing.Size(158, 20);
            this.cmbFloorLevel.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "楼板距墙定位偏移:";
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(145, 135);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(194, 21);
            this.txtOffset.TabIndex = 5;
            this.txtOffset.Text = "0";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(241, 179);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "开始绘制";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // chkTip
            // 
            this.chkTip.AutoSize = true;
            this.chkTip.Location = new System.Drawing.Point(24, 185);
            this.chkTip.Name = "chkTip";
            this.chkTip.Size = new System.Drawing.Size(132, 16);
            this.chkTip.TabIndex = 8;
            this.chkTip.Text = "始终提示选择放置方式";
            this.chkTip.UseVisualStyleBackColor = true;
            // 
            // radSturcturalFloor
            // 
            this.radSturcturalFloor.AutoSize = true;
            this.radSturcturalFloor.Location = new System.Drawing.Point(26, 16);
            this.radSturcturalFloor.Name = "radSturcturalFloor";
            this.radSturcturalFloor.Size = new System.Drawing.Size(95, 16);
            this.radSturcturalFloor.TabIndex = 9;
            this.radSturcturalFloor.Text = "创建结构楼板";
            this.radSturcturalFloor.UseVisualStyleBackColor = true;
            // 
            // radbuiltFloor
            // 
            this.radbuiltFloor.AutoSize = true;
            this.radbuiltFloor.Location = new System.Drawing.Point(127, 16);
            this.radbuiltFloor.Name = "radbuiltFloor";
            this.radbuiltFloor.Size = new System.Drawing.Size(95, 16);
            this.radbuiltFloor.TabIndex = 10;
            this.radbuiltFloor.Text = "创建建筑楼板";
            this.radbuiltFloor.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radOutWall);
            this.groupBox1.Controls.Add(this.radMidWall);
            this.groupBox1.Controls.Add(this.radIneWall);
            this.groupBox1.Location = new System.Drawing.Point(26, 214);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(178, 46);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "室内 还是 室外";
            // 
            // radOutWall
            // 
            this.radOutWall.AutoSize = true;
            this.radOutWall.Location = new System.Drawing.Point(128, 20);
            this.radOutWall.Name = "radOutWall";
            this.radOutWall.Size = new System.Drawing.Size(35, 16);
            this.radOutWall.TabIndex = 2;
            this.radOutWall.Text = "外";
            this.radOutWall.UseVisualStyleBackColor = true;
            this.radOutWall.CheckedChanged += new System.EventHandler(this.radOutWall_CheckedChanged);
            // 
            // radMidWall
            // 
            this.radMidWall.AutoSize = true;
            this.radMidWall.Location = new System.Drawing.Point(69, 20);
            this.radMidWall.Name = "radMidWall";
            this.radMidWall.Size = new System.Drawing.Size(35, 16);
            this.radMidWall.TabIndex = 1;
            this.radMidWall.Text = "中";
            this.radMidWall.UseVisualStyleBackColor = true;
            this.radMidWall.CheckedChanged += new System.EventHandler(this.radMidWall_CheckedChanged);
            // 
            // radIneWall
            // 
            this.radIneWall.AutoSize = true;
            this.radIneWall.Checked = true;
            this.radIneWall.Location = new System.Drawing.Point(26, 20);
            this.radIneWall.Name = "radIneWall";
            this.radIneWall.Size = new System.Drawing.Size(35, 16);
            this.radIneWall.TabIndex = 0;
            this.radIneWall.TabStop = true;
            this.radIneWall.Text = "内";
            this.radIneWall.UseVisualStyleBackColor = true;
            this.radIneWall.CheckedChanged += new System.EventHandler(this.radIneWall_CheckedChanged);
            // 
            // ilbInsertMode
            // 
            this.ilbInsertMode.Location = new System.Drawing.Point(246, 214);
            this.ilbInsertMode.Name = "ilbInsertMode";
            this.ilbInsertMode.SelectNo = -1;
            this.ilbInsertMode.Size = new System.Drawing.Size(93, 55);
            this.ilbInsertMode.TabIndex = 12;
            this.ilbInsertMode.Click += new JALNENIA.BIM.RevitToolBox.ImageListButton.ImageListButtonEventHandler(this.ilbInsertMode_Click);
            // 
            // iglSelectType
            // 
            this.iglSelectType.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.iglSelectType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iglSelectType.ImageStream")));
            this.iglSelectType.TransparentColor = System.Drawing.Color.Transparent;
            this.iglSelectType.Images.SetKeyName(0, "bcz.jpg");
            this.iglSelectType.Images.SetKeyName(1, "fjb.jpg");
            this.iglSelectType.Images.SetKeyName(2, "shj.jpg");
            // 
            // DrawFloorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 275);
            this.Controls.Add(this.ilbInsertMode);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radbuiltFloor);
            this.Controls.Add(this.radSturcturalFloor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkTip);
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbFloorLevel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbFloorType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DrawFloorForm";
            this.Text = "绘制楼板";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LineToFloorForm_FormClosed);
            this.Load += new System.EventHandler(this.DrawFloorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows 窗体设计器生成的代码

        #endregion Windows 窗体设计器生成的代码
    }
}
