namespace JALNENIA.BIM.RevitToolBox
{
    partial class InsertBeamForm
    {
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
            this.components = new System.ComponentModel.Container();
            this.errorProviderTip = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_controlValidator = new JALNENIA.BIM.RevitCommonLib.ControlValidator(this.errorProviderTip);
            this.iglInsertMode = new System.Windows.Forms.ImageList(this.components);
            this.ilbInsertMode = new JALNENIA.BIM.RevitToolBox.ImageListButton();
            this.labBeamType = new System.Windows.Forms.Label();
            this.itlcBeamType = new JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl();
            this.labIneBeamType = new System.Windows.Forms.Label();
            this.itlcIneBeamType = new JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl();
            this.labOutBeamWidth = new System.Windows.Forms.Label();
            this.cmbOutBeamWidth = new System.Windows.Forms.ComboBox();
            this.labBeamZOffset = new System.Windows.Forms.Label();
            this.txtBeamZOffset = new System.Windows.Forms.TextBox();
            this.lstLevel = new System.Windows.Forms.CheckedListBox();
            this.btnAllSelect = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCabcel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // iglInsertMode：依次点选插入、框选区域插入
            // 
            this.iglInsertMode.ImageSize = new System.Drawing.Size(32, 32);
            this.iglInsertMode.Images.Add("iglBeam", new System.Drawing.Bitmap(32, 32));
            this.iglInsertMode.Images.Add("iglZone", new System.Drawing.Bitmap(32, 32));
            // 
            // ilbInsertMode
            // 
            this.ilbInsertMode.ButtonCount = 2;
            this.ilbInsertMode.ImageList = this.iglInsertMode;
            this.ilbInsertMode.Tips = new string[] { "两点插入梁", "区域插入梁" };
            this.ilbInsertMode.Location = new System.Drawing.Point(12, 12);
            this.ilbInsertMode.Name = "ilbInsertMode";
            this.ilbInsertMode.Click += new JALNENIA.BIM.RevitToolBox.ImageListButton.ImageListButtonEventHandler(this.ilbInsertMode_Click);
            // 
            // 梁类型、反梁类型
            // 
            this.labBeamType.AutoSize = true;
            this.labBeamType.Location = new System.Drawing.Point(12, 72);
            this.labBeamType.Text = "梁类型";
            this.itlcBeamType.Location = new System.Drawing.Point(12, 90);
            this.itlcBeamType.Name = "itlcBeamType";
            this.itlcBeamType.Size = new System.Drawing.Size(325, 48);
            this.itlcBeamType.SelectedTypeChanged += new System.EventHandler<JALNENIA.BIM.RevitCommonLib.SelectedTypeChangedEventArgs>(this.itlcBeamType_SelectedTypeChanged);
            this.labIneBeamType.AutoSize = true;
            this.labIneBeamType.Location = new System.Drawing.Point(12, 144);
            this.labIneBeamType.Text = "反梁类型";
            this.itlcIneBeamType.Location = new System.Drawing.Point(12, 162);
            this.itlcIneBeamType.Name = "itlcIneBeamType";
            this.itlcIneBeamType.Size = new System.Drawing.Size(325, 48);
            // 
            // 反梁外伸宽、Z偏移
            // 
            this.labOutBeamWidth.AutoSize = true;
            this.labOutBeamWidth.Location = new System.Drawing.Point(12, 222);
            this.labOutBeamWidth.Name = "labOutBeamWidth";
            this.labOutBeamWidth.Text = "反梁外伸宽";
            this.cmbOutBeamWidth.Location = new System.Drawing.Point(120, 219);
            this.cmbOutBeamWidth.Name = "cmbOutBeamWidth";
            this.cmbOutBeamWidth.SelectedIndexChanged += new System.EventHandler(this.cmbOutBeamWidth_SelectedIndexChanged);
            this.cmbOutBeamWidth.DropDown += new System.EventHandler(this.cmbOutBeamWidth_DropDown);
            this.cmbOutBeamWidth.Validated += new System.EventHandler(this.cmbOutBeamWidth_Validated);
            this.labBeamZOffset.AutoSize = true;
            this.labBeamZOffset.Location = new System.Drawing.Point(12, 249);
            this.labBeamZOffset.Text = "Z偏移(mm)";
            this.txtBeamZOffset.Location = new System.Drawing.Point(120, 246);
            this.txtBeamZOffset.Name = "txtBeamZOffset";
            // 
            // lstLevel
            // 
            this.lstLevel.CheckOnClick = true;
            this.lstLevel.Location = new System.Drawing.Point(12, 276);
            this.lstLevel.Name = "lstLevel";
            this.lstLevel.Size = new System.Drawing.Size(325, 100);
            // 
            // 按钮
            // 
            this.btnAllSelect.Location = new System.Drawing.Point(12, 386);
            this.btnAllSelect.Name = "btnAllSelect";
            this.btnAllSelect.Size = new System.Drawing.Size(75, 23);
            this.btnAllSelect.Text = "全选";
            this.btnAllSelect.Click += new System.EventHandler(this.btnAllSelect_Click);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(181, 386);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnCabcel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCabcel.Location = new System.Drawing.Point(262, 386);
            this.btnCabcel.Name = "btnCabcel";
            this.btnCabcel.Size = new System.Drawing.Size(75, 23);
            this.btnCabcel.Text = "取消";
            this.btnCabcel.Click += new System.EventHandler(this.btnCabcel_Click);
            // 
            // InsertBeamForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCabcel;
            this.ClientSize = new System.Drawing.Size(349, 421);
            this.Controls.Add(this.ilbInsertMode);
            this.Controls.Add(this.labBeamType);
            this.Controls.Add(this.itlcBeamType);
            this.Controls.Add(this.labIneBeamType);
            this.Controls.Add(this.itlcIneBeamType);
            this.Controls.Add(this.labOutBeamWidth);
            this.Controls.Add(this.cmbOutBeamWidth);
            this.Controls.Add(this.labBeamZOffset);
            this.Controls.Add(this.txtBeamZOffset);
            this.Controls.Add(this.lstLevel);
            this.Controls.Add(this.btnAllSelect);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCabcel);
            this.Name = "InsertBeamForm";
            this.Text = "插入梁";
            this.Load += new System.EventHandler(this.InitializeBeamTypes);
            this.Load += new System.EventHandler(this.InsertBeamForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ErrorProvider errorProviderTip;
        private System.Windows.Forms.ImageList iglInsertMode;
        private ImageListButton ilbInsertMode;
        private System.Windows.Forms.Label labBeamType;
        private JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl itlcBeamType;
        private System.Windows.Forms.Label labIneBeamType;
        private JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl itlcIneBeamType;
        private System.Windows.Forms.Label labOutBeamWidth;
        private System.Windows.Forms.ComboBox cmbOutBeamWidth;
        private System.Windows.Forms.Label labBeamZOffset;
        private System.Windows.Forms.TextBox txtBeamZOffset;
        private System.Windows.Forms.CheckedListBox lstLevel;
        private System.Windows.Forms.Button btnAllSelect;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCabcel;
    }
}
