namespace JALNENIA.BIM.RevitToolBox
{
    partial class DrawDoorWindowForm
    {
        /// <summary>
        /// 窗体控件：门窗标准（门/窗、族类型、编号标记）、定位方式、数量、距离、底高度和提示
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radioDoor = new System.Windows.Forms.RadioButton();
            this.radioWin = new System.Windows.Forms.RadioButton();
            this.radioBtnShunxuWall = new System.Windows.Forms.RadioButton();
            this.radioBtnGridKuan = new System.Windows.Forms.RadioButton();
            this.radioGridFen = new System.Windows.Forms.RadioButton();
            this.radioBtnFreeWall = new System.Windows.Forms.RadioButton();
            this.radioBtnDuoKuan = new System.Windows.Forms.RadioButton();
            this.radioBtnMidWall = new System.Windows.Forms.RadioButton();
            this.radioBtnWallFen = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.lbldist = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.lblNum = new System.Windows.Forms.Label();
            this.labTag = new System.Windows.Forms.Label();
            this.grpSel = new System.Windows.Forms.GroupBox();
            this.grpType = new System.Windows.Forms.GroupBox();
            this.grpStandard = new System.Windows.Forms.GroupBox();
            this.txtNum = new System.Windows.Forms.TextBox();
            this.txtDist = new System.Windows.Forms.TextBox();
            this.textBoxBotHeight = new System.Windows.Forms.TextBox();
            this.comboBox_TagSysmol = new JALNENIA.BIM.RevitToolBox.GroupCombo();
            this.itlcDoorWinType = new JALNENIA.BIM.RevitCommonLib.ImageTypeLoadControl();
            this.errorProviderTishi = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpStandard.SuspendLayout();
            this.grpSel.SuspendLayout();
            this.grpType.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioDoor
            // 
            this.radioDoor.Location = new System.Drawing.Point(16, 20);
            this.radioDoor.Name = "radioDoor";
            this.radioDoor.Size = new System.Drawing.Size(60, 20);
            this.radioDoor.Text = "门";
            this.radioDoor.Checked = true;
            this.radioDoor.CheckedChanged += new System.EventHandler(this.radioDoor_CheckedChanged);
            // 
            // radioWin
            // 
            this.radioWin.Location = new System.Drawing.Point(80, 20);
            this.radioWin.Name = "radioWin";
            this.radioWin.Size = new System.Drawing.Size(60, 20);
            this.radioWin.Text = "窗";
            this.radioWin.CheckedChanged += new System.EventHandler(this.radioDoor_CheckedChanged);
            // 
            // itlcDoorWinType
            // 
            this.itlcDoorWinType.Location = new System.Drawing.Point(10, 44);
            this.itlcDoorWinType.Name = "itlcDoorWinType";
            this.itlcDoorWinType.Size = new System.Drawing.Size(325, 120);
            this.itlcDoorWinType.SelectedTypeChanged += new System.EventHandler<JALNENIA.BIM.RevitCommonLib.SelectedTypeChangedEventArgs>(this.ImageComboBoxEle_SelectedIndexChanged);
            // 
            // labTag
            // 
            this.labTag.Location = new System.Drawing.Point(10, 172);
            this.labTag.Name = "labTag";
            this.labTag.Size = new System.Drawing.Size(90, 20);
            this.labTag.Text = "门编号标记:";
            // 
            // comboBox_TagSysmol
            // 
            this.comboBox_TagSysmol.Location = new System.Drawing.Point(100, 170);
            this.comboBox_TagSysmol.Name = "comboBox_TagSysmol";
            this.comboBox_TagSysmol.Size = new System.Drawing.Size(160, 20);
            // 
            // grpStandard
            // 
            this.grpStandard.Location = new System.Drawing.Point(8, 8);
            this.grpStandard.Name = "grpStandard";
            this.grpStandard.Size = new System.Drawing.Size(345, 200);
            this.grpStandard.Text = "门窗标准";
            this.grpStandard.Controls.Add(this.radioDoor);
            this.grpStandard.Controls.Add(this.radioWin);
            this.grpStandard.Controls.Add(this.itlcDoorWinType);
            this.grpStandard.Controls.Add(this.labTag);
            this.grpStandard.Controls.Add(this.comboBox_TagSysmol);
            this.grpStandard.TabStop = false;
            // 
            // radioBtnShunxuWall
            // 
            this.radioBtnShunxuWall.Location = new System.Drawing.Point(10, 20);
            this.radioBtnShunxuWall.Name = "radioBtnShunxuWall";
            this.radioBtnShunxuWall.Size = new System.Drawing.Size(96, 20);
            this.radioBtnShunxuWall.Text = "顺序点墙";
            this.radioBtnShunxuWall.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioBtnGridKuan
            // 
            this.radioBtnGridKuan.Location = new System.Drawing.Point(110, 20);
            this.radioBtnGridKuan.Name = "radioBtnGridKuan";
            this.radioBtnGridKuan.Size = new System.Drawing.Size(96, 20);
            this.radioBtnGridKuan.Text = "轴线开间";
            this.radioBtnGridKuan.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioGridFen
            // 
            this.radioGridFen.Location = new System.Drawing.Point(10, 44);
            this.radioGridFen.Name = "radioGridFen";
            this.radioGridFen.Size = new System.Drawing.Size(96, 20);
            this.radioGridFen.Text = "轴线等分";
            this.radioGridFen.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioBtnFreeWall
            // 
            this.radioBtnFreeWall.Location = new System.Drawing.Point(110, 44);
            this.radioBtnFreeWall.Name = "radioBtnFreeWall";
            this.radioBtnFreeWall.Size = new System.Drawing.Size(96, 20);
            this.radioBtnFreeWall.Text = "自由点选";
            this.radioBtnFreeWall.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioBtnDuoKuan
            // 
            this.radioBtnDuoKuan.Location = new System.Drawing.Point(10, 68);
            this.radioBtnDuoKuan.Name = "radioBtnDuoKuan";
            this.radioBtnDuoKuan.Size = new System.Drawing.Size(96, 20);
            this.radioBtnDuoKuan.Text = "多开间";
            this.radioBtnDuoKuan.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioBtnMidWall
            // 
            this.radioBtnMidWall.Location = new System.Drawing.Point(110, 68);
            this.radioBtnMidWall.Name = "radioBtnMidWall";
            this.radioBtnMidWall.Size = new System.Drawing.Size(96, 20);
            this.radioBtnMidWall.Text = "墙中";
            this.radioBtnMidWall.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            // 
            // radioBtnWallFen
            // 
            this.radioBtnWallFen.Location = new System.Drawing.Point(10, 92);
            this.radioBtnWallFen.Name = "radioBtnWallFen";
            this.radioBtnWallFen.Size = new System.Drawing.Size(96, 20);
            this.radioBtnWallFen.Text = "墙等分";
            this.radioBtnWallFen.CheckedChanged += new System.EventHandler(this.WinDoorDinWeiChecked);
            this.radioBtnShunxuWall.Checked = true;
            // 
            // grpSel
            // 
            this.grpSel.Location = new System.Drawing.Point(8, 212);
            this.grpSel.Name = "grpSel";
            this.grpSel.Size = new System.Drawing.Size(270, 120);
            this.grpSel.Text = "定位方式";
            this.grpSel.TabStop = false;
            this.grpSel.Controls.Add(this.radioBtnShunxuWall);
            this.grpSel.Controls.Add(this.radioBtnGridKuan);
            this.grpSel.Controls.Add(this.radioGridFen);
            this.grpSel.Controls.Add(this.radioBtnFreeWall);
            this.grpSel.Controls.Add(this.radioBtnDuoKuan);
            this.grpSel.Controls.Add(this.radioBtnMidWall);
            this.grpSel.Controls.Add(this.radioBtnWallFen);
            // 
            // lblNum
            // 
            this.lblNum.Location = new System.Drawing.Point(10, 22);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(70, 20);
            this.lblNum.Text = "数量:";
            // 
            // txtNum
            // 
            this.txtNum.Location = new System.Drawing.Point(90, 20);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(100, 21);
            this.txtNum.Text = "1";
            this.txtNum.ReadOnly = true;
            // 
            // lbldist
            // 
            this.lbldist.Location = new System.Drawing.Point(10, 48);
            this.lbldist.Name = "lbldist";
            this.lbldist.Size = new System.Drawing.Size(70, 20);
            this.lbldist.Text = "距离(mm):";
            // 
            // txtDist
            // 
            this.txtDist.Location = new System.Drawing.Point(90, 46);
            this.txtDist.Name = "txtDist";
            this.txtDist.Size = new System.Drawing.Size(100, 21);
            this.txtDist.Text = "0";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "底高度(mm):";
            // 
            // textBoxBotHeight
            // 
            this.textBoxBotHeight.Location = new System.Drawing.Point(90, 72);
            this.textBoxBotHeight.Name = "textBoxBotHeight";
            this.textBoxBotHeight.Size = new System.Drawing.Size(100, 21);
            this.textBoxBotHeight.Text = "0";
            // 
            // grpType
            // 
            this.grpType.Location = new System.Drawing.Point(8, 336);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(270, 104);
            this.grpType.Text = "参数";
            this.grpType.TabStop = false;
            this.grpType.Controls.Add(this.lblNum);
            this.grpType.Controls.Add(this.txtNum);
            this.grpType.Controls.Add(this.lbldist);
            this.grpType.Controls.Add(this.txtDist);
            this.grpType.Controls.Add(this.label2);
            this.grpType.Controls.Add(this.textBoxBotHeight);
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(8, 446);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(270, 20);
            this.lblTip.Text = "提示：请点击墙！";
            // 
            // errorProviderTishi
            // 
            this.errorProviderTishi.ContainerControl = this;
            // 
            // DrawDoorWindowForm
            // 
            this.ClientSize = new System.Drawing.Size(361, 472);
            this.Controls.Add(this.grpStandard);
            this.Controls.Add(this.grpSel);
            this.Controls.Add(this.grpType);
            this.Controls.Add(this.lblTip);
            this.MaximumSize = new System.Drawing.Size(377, 511);
            this.MinimumSize = new System.Drawing.Size(377, 511);
            this.Name = "DrawDoorWindowForm";
            this.Text = "绘制门窗";
            this.Load += new System.EventHandler(this.DrawDoorWindowForm_Load);
            this.grpStandard.ResumeLayout(false);
            this.grpSel.ResumeLayout(false);
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
