namespace JALNENIA.BIM.RevitToolBox
{
    partial class InsertColumnsForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProviderTip = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_controlValidator = new JALNENIA.BIM.RevitCommonLib.ControlValidator(this.errorProviderTip);
            this.iglInsertMode = new System.Windows.Forms.ImageList(this.components);
            this.ilbInsertMode = new JALNENIA.BIM.RevitToolBox.ImageListButton();
            this.radArchitecture = new System.Windows.Forms.RadioButton();
            this.radStructure = new System.Windows.Forms.RadioButton();
            this.itlcColumnType = new JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl();
            this.labHorizontalAxis = new System.Windows.Forms.Label();
            this.tbHorizontalAxis = new System.Windows.Forms.TextBox();
            this.labVerticalAxis = new System.Windows.Forms.Label();
            this.tbVerticalAxis = new System.Windows.Forms.TextBox();
            this.labRotateAngle = new System.Windows.Forms.Label();
            this.cmbRotateAngle = new System.Windows.Forms.ComboBox();
            this.chkSplitByFloor = new System.Windows.Forms.CheckBox();
            this.grpLevel = new System.Windows.Forms.GroupBox();
            this.labBottomLevel = new System.Windows.Forms.Label();
            this.cmbBottomLevel = new System.Windows.Forms.ComboBox();
            this.lbBottomOffset = new System.Windows.Forms.Label();
            this.tbBottomOffset = new System.Windows.Forms.TextBox();
            this.labUnitMM3 = new System.Windows.Forms.Label();
            this.labTopLevel = new System.Windows.Forms.Label();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.lbTopOffset = new System.Windows.Forms.Label();
            this.tbTopOffset = new System.Windows.Forms.TextBox();
            this.labUnitMM4 = new System.Windows.Forms.Label();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // iglInsertMode：点插入、区域（轴网交点）插入
            // 
            this.iglInsertMode.ImageSize = new System.Drawing.Size(32, 32);
            this.iglInsertMode.Images.Add("iglPoint", new System.Drawing.Bitmap(32, 32));
            this.iglInsertMode.Images.Add("iglZone", new System.Drawing.Bitmap(32, 32));
            // 
            // ilbInsertMode
            // 
            this.ilbInsertMode.ButtonCount = 2;
            this.ilbInsertMode.ImageList = this.iglInsertMode;
            this.ilbInsertMode.Tips = new string[] { "点插入", "轴网交点插入" };
            this.ilbInsertMode.Location = new System.Drawing.Point(12, 12);
            this.ilbInsertMode.Name = "ilbInsertMode";
            this.ilbInsertMode.Click += new JALNENIA.BIM.RevitToolBox.ImageListButton.ImageListButtonEventHandler(this.ilbInsertMode_Click);
            // 
            // radArchitecture / radStructure
            // 
            this.radArchitecture.AutoSize = true;
            this.radArchitecture.Location = new System.Drawing.Point(12, 70);
            this.radArchitecture.Name = "radArchitecture";
            this.radArchitecture.Text = "建筑柱";
            this.radArchitecture.CheckedChanged += new System.EventHandler(this.radArchitecture_CheckedChanged);
            this.radStructure.AutoSize = true;
            this.radStructure.Checked = true;
            this.radStructure.Location = new System.Drawing.Point(100, 70);
            this.radStructure.Name = "radStructure";
            this.radStructure.Text = "结构柱";
            // 
            // itlcColumnType
            // 
            this.itlcColumnType.Location = new System.Drawing.Point(12, 95);
            this.itlcColumnType.Name = "itlcColumnType";
            this.itlcColumnType.Size = new System.Drawing.Size(325, 48);
            // 
            // 截面、角度
            // 
            this.labHorizontalAxis.AutoSize = true;
            this.labHorizontalAxis.Location = new System.Drawing.Point(12, 152);
            this.labHorizontalAxis.Text = "横轴(mm)";
            this.tbHorizontalAxis.Location = new System.Drawing.Point(90, 149);
            this.tbHorizontalAxis.Name = "tbHorizontalAxis";
            this.labVerticalAxis.AutoSize = true;
            this.labVerticalAxis.Location = new System.Drawing.Point(12, 179);
            this.labVerticalAxis.Text = "纵轴(mm)";
            this.tbVerticalAxis.Location = new System.Drawing.Point(90, 176);
            this.tbVerticalAxis.Name = "tbVerticalAxis";
            this.labRotateAngle.AutoSize = true;
            this.labRotateAngle.Location = new System.Drawing.Point(12, 206);
            this.labRotateAngle.Text = "转角(度)";
            this.cmbRotateAngle.Location = new System.Drawing.Point(90, 203);
            this.cmbRotateAngle.Name = "cmbRotateAngle";
            this.cmbRotateAngle.Text = "0";
            this.chkSplitByFloor.AutoSize = true;
            this.chkSplitByFloor.Location = new System.Drawing.Point(12, 232);
            this.chkSplitByFloor.Name = "chkSplitByFloor";
            this.chkSplitByFloor.Text = "按楼层分割";
            // 
            // grpLevel
            // 
            this.grpLevel.Controls.Add(this.labBottomLevel);
            this.grpLevel.Controls.Add(this.cmbBottomLevel);
            this.grpLevel.Controls.Add(this.lbBottomOffset);
            this.grpLevel.Controls.Add(this.tbBottomOffset);
            this.grpLevel.Controls.Add(this.labUnitMM3);
            this.grpLevel.Controls.Add(this.labTopLevel);
            this.grpLevel.Controls.Add(this.cmbTopLevel);
            this.grpLevel.Controls.Add(this.lbTopOffset);
            this.grpLevel.Controls.Add(this.tbTopOffset);
            this.grpLevel.Controls.Add(this.labUnitMM4);
            this.grpLevel.Location = new System.Drawing.Point(12, 258);
            this.grpLevel.Name = "grpLevel";
            this.grpLevel.Size = new System.Drawing.Size(325, 135);
            this.grpLevel.Text = "标高";
            this.labBottomLevel.AutoSize = true;
            this.labBottomLevel.Location = new System.Drawing.Point(6, 22);
            this.labBottomLevel.Text = "底部标高";
            this.cmbBottomLevel.DisplayMember = "Name";
            this.cmbBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBottomLevel.Location = new System.Drawing.Point(70, 19);
            this.cmbBottomLevel.Name = "cmbBottomLevel";
            this.cmbBottomLevel.SelectedIndexChanged += new System.EventHandler(this.cmbBottomLevel_SelectedIndexChanged);
            this.lbBottomOffset.AutoSize = true;
            this.lbBottomOffset.Location = new System.Drawing.Point(6, 49);
            this.lbBottomOffset.Text = "底部偏移";
            this.tbBottomOffset.Location = new System.Drawing.Point(70, 46);
            this.tbBottomOffset.Name = "tbBottomOffset";
            this.tbBottomOffset.Validated += new System.EventHandler(this.tbBottomOffset_Validated);
            this.labUnitMM3.AutoSize = true;
            this.labUnitMM3.Location = new System.Drawing.Point(180, 49);
            this.labUnitMM3.Text = "mm";
            this.labTopLevel.AutoSize = true;
            this.labTopLevel.Location = new System.Drawing.Point(6, 76);
            this.labTopLevel.Text = "顶部标高";
            this.cmbTopLevel.DisplayMember = "Name";
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.Location = new System.Drawing.Point(70, 73);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
            this.lbTopOffset.AutoSize = true;
            this.lbTopOffset.Location = new System.Drawing.Point(6, 103);
            this.lbTopOffset.Text = "顶部偏移";
            this.tbTopOffset.Location = new System.Drawing.Point(70, 100);
            this.tbTopOffset.Name = "tbTopOffset";
            this.tbTopOffset.Validated += new System.EventHandler(this.tbTopOffset_Validated);
            this.labUnitMM4.AutoSize = true;
            this.labUnitMM4.Location = new System.Drawing.Point(180, 103);
            this.labUnitMM4.Text = "mm";
            // 
            // btnInsert / btnClose
            // 
            this.btnInsert.Location = new System.Drawing.Point(181, 403);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.Text = "插入";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(262, 403);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // InsertColumnsForm
            // 
            this.ClientSize = new System.Drawing.Size(349, 438);
            this.Controls.Add(this.ilbInsertMode);
            this.Controls.Add(this.radArchitecture);
            this.Controls.Add(this.radStructure);
            this.Controls.Add(this.itlcColumnType);
            this.Controls.Add(this.labHorizontalAxis);
            this.Controls.Add(this.tbHorizontalAxis);
            this.Controls.Add(this.labVerticalAxis);
            this.Controls.Add(this.tbVerticalAxis);
            this.Controls.Add(this.labRotateAngle);
            this.Controls.Add(this.cmbRotateAngle);
            this.Controls.Add(this.chkSplitByFloor);
            this.Controls.Add(this.grpLevel);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnClose);
            this.Name = "InsertColumnsForm";
            this.Text = "插入柱子";
            this.Load += new System.EventHandler(this.InsertColumnsForm_Load);
            this.grpLevel.ResumeLayout(false);
            this.grpLevel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ErrorProvider errorProviderTip;
        private System.Windows.Forms.ImageList iglInsertMode;
        private ImageListButton ilbInsertMode;
        private System.Windows.Forms.RadioButton radArchitecture;
        private System.Windows.Forms.RadioButton radStructure;
        private JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl itlcColumnType;
        private System.Windows.Forms.Label labHorizontalAxis;
        private System.Windows.Forms.TextBox tbHorizontalAxis;
        private System.Windows.Forms.Label labVerticalAxis;
        private System.Windows.Forms.TextBox tbVerticalAxis;
        private System.Windows.Forms.Label labRotateAngle;
        private System.Windows.Forms.ComboBox cmbRotateAngle;
        private System.Windows.Forms.CheckBox chkSplitByFloor;
        private System.Windows.Forms.GroupBox grpLevel;
        private System.Windows.Forms.Label labBottomLevel;
        private System.Windows.Forms.ComboBox cmbBottomLevel;
        private System.Windows.Forms.Label lbBottomOffset;
        private System.Windows.Forms.TextBox tbBottomOffset;
        private System.Windows.Forms.Label labUnitMM3;
        private System.Windows.Forms.Label labTopLevel;
        private System.Windows.Forms.ComboBox cmbTopLevel;
        private System.Windows.Forms.Label lbTopOffset;
        private System.Windows.Forms.TextBox tbTopOffset;
        private System.Windows.Forms.Label labUnitMM4;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Button btnClose;
    }
}
