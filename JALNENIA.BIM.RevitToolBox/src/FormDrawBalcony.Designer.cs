using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.UI;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
	public partial class FormDrawBalcony : RevitToolFormBase
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lb;
		private System.Windows.Forms.Label lbExtendDis;
		private System.Windows.Forms.Label lbFloorHeight;
		private System.Windows.Forms.TextBox tbExtendDis;
		private System.Windows.Forms.TextBox tbHandRailingHeight;
		private System.Windows.Forms.Label lbFloorLevel;
		private System.Windows.Forms.TextBox tbFloorLevel;
		private System.Windows.Forms.ErrorProvider errorProviderTB;
		private AutoSizeComboBox cmbWall;
		private AutoSizeComboBox cmbFloor;
		private System.Windows.Forms.ToolTip tpBalconyType;
		private System.Windows.Forms.Label lbWall;
		private System.Windows.Forms.GroupBox grbBalconyType;
		private System.Windows.Forms.RadioButton rdbbulgy;
		private System.Windows.Forms.RadioButton rdbPath;
		private System.Windows.Forms.RadioButton rdbShade;
		private System.Windows.Forms.RadioButton rdboffSet;
		private System.Windows.Forms.RadioButton rdbConcave;
		#endregion Fields

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lb = new System.Windows.Forms.Label();
			this.lbWall = new System.Windows.Forms.Label();
			this.rdbbulgy = new System.Windows.Forms.RadioButton();
			this.rdbPath = new System.Windows.Forms.RadioButton();
			this.rdbShade = new System.Windows.Forms.RadioButton();
			this.rdboffSet = new System.Windows.Forms.RadioButton();
			this.rdbConcave = new System.Windows.Forms.RadioButton();
			this.lbExtendDis = new System.Windows.Forms.Label();
			this.lbFloorHeight = new System.Windows.Forms.Label();
			this.tbExtendDis = new System.Windows.Forms.TextBox();
			this.tbHandRailingHeight = new System.Windows.Forms.TextBox();
			this.lbFloorLevel = new System.Windows.Forms.Label();
			this.tbFloorLevel = new System.Windows.Forms.TextBox();
			this.errorProviderTB = new System.Windows.Forms.ErrorProvider(this.components);
			this.grbBalconyType = new System.Windows.Forms.GroupBox();
			this.tpBalconyType = new System.Windows.Forms.ToolTip(this.components);
			this.cmbFloor = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
			this.cmbWall = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTB)).BeginInit();
			this.SuspendLayout();
			// 
			// lb
			// 
			this.lb.AutoSize = true;
			this.lb.Location = new System.Drawing.Point(10, 13);
			this.lb.Name = "lb";
			this.lb.Size = new System.Drawing.Size(71, 12);
			this.lb.TabIndex = 2;
			this.lb.Text = "阳台扣减类型";
			// 
			// lbWall
			// 
			this.lbWall.AutoSize = true;
			this.lbWall.Location = new System.Drawing.Point(10, 76);
			this.lbWall.Name = "lbWall";
			this.lbWall.Size = new System.Drawing.Size(41, 12);
			this.lbWall.TabIndex = 3;
			this.lbWall.Text = "墙类型";
			// 
			// rdbbulgy
			// 
			this.rdbbulgy.AutoSize = true;
			this.rdbbulgy.Location = new System.Drawing.Point(131, 45);
			this.rdbbulgy.Name = "rdbbulgy";
			this.rdbbulgy.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rdbbulgy.Size = new System.Drawing.Size(65, 16);
			this.rdbbulgy.TabIndex = 5;
			this.rdbbulgy.Tag = "2";
			this.rdbbulgy.Text = "凸阳台";
			this.rdbbulgy.UseVisualStyleBackColor = true;
			this.rdbbulgy.MouseHover += new System.EventHandler(this.rdbbulgy_CheckedChanged);
			this.rdbbulgy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rdbbulgy_CheckedChanged);
			// 
			// rdbPath
			// 
			this.rdbPath.AutoSize = true;
			this.rdbPath.Checked = true;
			this.rdbPath.Location = new System.Drawing.Point(236, 21);
			this.rdbPath.Name = "rdbPath";
			this.rdbPath.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rdbPath.Size = new System.Drawing.Size(59, 16);
			this.rdbPath.TabIndex = 6;
			this.rdbPath.TabStop = true;
			this.rdbPath.Tag = "5";
			this.rdbPath.Text = "凸边框";
			this.tpBalconyType.SetToolTip(this.rdbPath, "沿着选择的路径进行创建，需按住Shift多选墙和路径线来进行创建。");
			this.rdbPath.UseVisualStyleBackColor = true;
			this.rdbPath.MouseHover += new System.EventHandler(this.rdbPath_CheckedChanged);
			this.rdbPath.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rdbPath_CheckedChanged);
			// 
			// rdbShade
			// 
			this.rdbShade.AutoSize = true;
			this.rdbShade.Location = new System.Drawing.Point(131, 20);
			this.rdbShade.Name = "rdbShade";
			this.rdbShade.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rdbShade.Size = new System.Drawing.Size(65, 16);
			this.rdbShade.TabIndex = 7;
			this.rdbShade.Tag = "4";
			this.rdbShade.Text = "檐廊式";
			this.tpBalconyType.SetToolTip(this.rdbShade, "选择房间时，有封闭轮廓的会自动创建，没有的先需要进行封闭。");
			this.rdbShade.UseVisualStyleBackColor = true;
			this.rdbShade.MouseHover += new System.EventHandler(this.rdbShade_CheckedChanged);
			this.rdbShade.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rdbShade_CheckedChanged);
			// 
			// rdboffSet
			// 
			this.rdboffSet.AutoSize = true;
			this.rdboffSet.Location = new System.Drawing.Point(6, 21);
			this.rdboffSet.Name = "rdboffSet";
			this.rdboffSet.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rdboffSet.Size = new System.Drawing.Size(65, 16);
			this.rdboffSet.TabIndex = 8;
			this.rdboffSet.Tag = "1";
			this.rdboffSet.Text = "墙偏移";
			this.tpBalconyType.SetToolTip(this.rdboffSet, "按住Shift多选墙进行创建");
			this.rdboffSet.UseVisualStyleBackColor = true;
			this.rdboffSet.MouseHover += new System.EventHandler(this.rdboffSet_CheckedChanged);
			this.rdboffSet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rdboffSet_CheckedChanged);
			// 
			// rdbConcave
			// 
			this.rdbConcave.AutoSize = true;
			this.rdbConcave.Location = new System.Drawing.Point(236, 45);
			this.rdbConcave.Name = "rdbConcave";
			this.rdbConcave.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.rdbConcave.Size = new System.Drawing.Size(65, 16);
			this.rdbConcave.TabIndex = 9;
			this.rdbConcave.Tag = "3";
			this.rdbConcave.Text = "凹阳台";
			this.rdbConcave.UseVisualStyleBackColor = true;
			this.rdbConcave.MouseHover += new System.EventHandler(this.rdbConcave_CheckedChanged);
			this.rdbConcave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rdbConcave_CheckedChanged);
			// 
			// lbExtendDis
			// 
			this.lbExtendDis.AutoSize = true;
			this.lbExtendDis.Location = new System.Drawing.Point(10, 111);
			this.lbExtendDis.Name = "lbExtendDis";
			this.lbExtendDis.Size = new System.Drawing.Size(101, 12);
			this.lbExtendDis.TabIndex = 10;
			this.lbExtendDis.Text = "阳台与墙向外延伸";
			// 
			// lbFloorHeight
			// 
			this.lbFloorHeight.AutoSize = true;
			this.lbFloorHeight.Location = new System.Drawing.Point(12, 146);
			this.lbFloorHeight.Name = "lbFloorHeight";
			this.lbFloorHeight.Size = new System.Drawing.Size(95, 12);
			this.lbFloorHeight.TabIndex = 11;
			this.lbFloorHeight.Text = "阳台栏杆口高度";
			// 
			// tbExtendDis
			// 
			this.tbExtendDis.Location = new System.Drawing.Point(108, 108);
			this.tbExtendDis.Name = "tbExtendDis";
			this.tbExtendDis.Size = new System.Drawing.Size(282, 21);
			this.tbExtendDis.TabIndex = 12;
			this.tbExtendDis.Text = "500";
			// 
			// tbHandRailingHeight
			// 
			this.tbHandRailingHeight.Location = new System.Drawing.Point(108, 141);
			this.tbHandRailingHeight.Name = "tbHandRailingHeight";
			this.tbHandRailingHeight.Size = new System.Drawing.Size(282, 21);
			this.tbHandRailingHeight.TabIndex = 13;
			this.tbHandRailingHeight.Text = "1200";
			// 
			// lbFloorLevel
			// 
			this.lbFloorLevel.AutoSize = true;
			this.lbFloorLevel.Location = new System.Drawing.Point(10, 176);
			this.lbFloorLevel.Name = "lbFloorLevel";
			this.lbFloorLevel.Size = new System.Drawing.Size(71, 12);
			this.lbFloorLevel.TabIndex = 14;
			this.lbFloorLevel.Text = "阳台标高差";
			// 
			// tbFloorLevel
			// 
			this.tbFloorLevel.Location = new System.Drawing.Point(108, 174);
			this.tbFloorLevel.Name = "tbFloorLevel";
			this.tbFloorLevel.Size = new System.Drawing.Size(282, 21);
			this.tbFloorLevel.TabIndex = 15;
			this.tbFloorLevel.Text = "-1";
			// 
			// errorProviderTB
			// 
			this.errorProviderTB.ContainerControl = this;
			// 
			// grbBalconyType
			// 
			this.grbBalconyType.Controls.Add(this.rdboffSet);
			this.grbBalconyType.Controls.Add(this.rdbConcave);
			this.grbBalconyType.Controls.Add(this.rdbPath);
			this.grbBalconyType.Controls.Add(this.rdbShade);
			this.grbBalconyType.Controls.Add(this.rdbbulgy);
			this.grbBalconyType.Location = new System.Drawing.Point(108, 9);
			this.grbBalconyType.Name = "grbBalconyType";
			this.grbBalconyType.Size = new System.Drawing.Size(311, 71);
			this.grbBalconyType.TabIndex = 16;
			this.grbBalconyType.TabStop = false;
			this.tpBalconyType.SetToolTip(this.grbBalconyType, "第一选项请按住Shift多选墙，第三选项请按住Shift多选墙和路径线，剩余选项直接单选相应图元。");
			// 
			// cmbFloor
			// 
			this.cmbFloor.AutoSizeMode = JALNENIA.BIM.RevitCommonLib.AutoSizeMode.Current;
			this.cmbFloor.BackColor = System.Drawing.Color.White;
			this.cmbFloor.DataSource = null;
			this.cmbFloor.DisplayMember = null;
			this.cmbFloor.DropDownHeight = 200;
			this.cmbFloor.DropDownWidth = -1;
			this.cmbFloor.FormattingEnabled = true;
			this.cmbFloor.Location = new System.Drawing.Point(108, 217);
			this.cmbFloor.Name = "cmbFloor";
			this.cmbFloor.Size = new System.Drawing.Size(282, 20);
			this.cmbFloor.TabIndex = 18;
			this.cmbFloor.ValueMember = null;
			// 
			// cmbWall
			// 
			this.cmbWall.AutoSizeMode = JALNENIA.BIM.RevitCommonLib.AutoSizeMode.Current;
			this.cmbWall.BackColor = System.Drawing.Color.White;
			this.cmbWall.DataSource = null;
			this.cmbWall.DisplayMember = null;
			this.cmbWall.DropDownHeight = 200;
			this.cmbWall.DropDownWidth = -1;
			this.cmbWall.FormattingEnabled = true;
			this.cmbWall.Location = new System.Drawing.Point(108, 82);
			this.cmbWall.Name = "cmbWall";
			this.cmbWall.Size = new System.Drawing.Size(282, 20);
			this.cmbWall.TabIndex = 19;
			this.cmbWall.ValueMember = null;
			// 
			// FormDrawBalcony
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 304);
			this.Controls.Add(this.cmbWall);
			this.Controls.Add(this.cmbFloor);
			this.Controls.Add(this.grbBalconyType);
			this.Controls.Add(this.tbFloorLevel);
			this.Controls.Add(this.lbFloorLevel);
			this.Controls.Add(this.tbHandRailingHeight);
			this.Controls.Add(this.tbExtendDis);
			this.Controls.Add(this.lbFloorHeight);
			this.Controls.Add(this.lbExtendDis);
			this.Controls.Add(this.lbWall);
			this.Controls.Add(this.lb);
			this.Name = "FormDrawBalcony";
			this.Text = "建造阳台";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDrawBalcony_FormClosed);
			this.Load += new System.EventHandler(this.FormDrawBalcony_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTB)).EndInit();
			this.grbBalconyType.ResumeLayout(false);
			this.grbBalconyType.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Methods
	}
}
