/*
 * Lays out a fixed tool window for creating a floor from sketch lines: two radio buttons for
 * structural or architectural floor, a floor type list, a level list, an offset box in
 * millimetres, a keep-boundary-lines check box (checked by default) and an OK button. It also
 * wires the OK click, Load and FormClosed events to the form's handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class DrawLineFloorForm : RevitToolFormBase
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container, which owns errorProvider1, before the base form's
            // own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base cleanup runs whether or not disposing is true, so it also happens on the
            // finalizer path.
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radSturcturalFloor = new System.Windows.Forms.RadioButton();
            this.radbuiltFloor = new System.Windows.Forms.RadioButton();
            this.chkKeepLine = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtOffset = new WaterMarkTextBox();
            this.cmbFloorLevel = new AutoSizeComboBox();
            this.cmbFloorType = new AutoSizeComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // radSturcturalFloor
            // 
            this.radSturcturalFloor.AutoSize = true;
            this.radSturcturalFloor.Location = new System.Drawing.Point(3, 3);
            this.radSturcturalFloor.Name = "radSturcturalFloor";
            this.radSturcturalFloor.Size = new System.Drawing.Size(83, 21);
            this.radSturcturalFloor.TabIndex = 0;
            this.radSturcturalFloor.TabStop = true;
            this.radSturcturalFloor.Text = "结构楼板";
            this.radSturcturalFloor.UseVisualStyleBackColor = true;
            // 
            // radbuiltFloor
            // 
            this.radbuiltFloor.AutoSize = true;
            this.radbuiltFloor.Location = new System.Drawing.Point(209, 3);
            this.radbuiltFloor.Name = "radbuiltFloor";
            this.radbuiltFloor.Size = new System.Drawing.Size(83, 21);
            this.radbuiltFloor.TabIndex = 1;
            this.radbuiltFloor.TabStop = true;
            this.radbuiltFloor.Text = "建筑楼板";
            this.radbuiltFloor.UseVisualStyleBackColor = true;
            // 
            // chkKeepLine
            // 
            this.chkKeepLine.AutoSize = true;
            this.chkKeepLine.Checked = true;
            this.chkKeepLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeepLine.Location = new System.Drawing.Point(6, 109);
            this.chkKeepLine.Name = "chkKeepLine";
            this.chkKeepLine.Size = new System.Drawing.Size(135, 21);
            this.chkKeepLine.TabIndex = 2;
            this.chkKeepLine.Text = "保留楼板边界线";
            this.chkKeepLine.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(117, 145);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 31);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(98, 78);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.PromptText = null;
            this.txtOffset.PromptTextColor = System.Drawing.Color.LightGray;
            this.txtOffset.Size = new System.Drawing.Size(247, 25);
            this.txtOffset.TabIndex = 4;
            // 
            // cmbFloorLevel
            // 
            this.cmbFloorLevel.Location = new System.Drawing.Point(98, 47);
            this.cmbFloorLevel.Name = "cmbFloorLevel";
            this.cmbFloorLevel.NoneItemName = null;
            this.cmbFloorLevel.Size = new System.Drawing.Size(247, 25);
            this.cmbFloorLevel.TabIndex = 5;
            // 
            // cmbFloorType
            // 
            this.cmbFloorType.Location = new System.Drawing.Point(86, 2);
            this.cmbFloorType.Name = "cmbFloorType";
            this.cmbFloorType.NoneItemName = null;
            this.cmbFloorType.Size = new System.Drawing.Size(118, 25);
            this.cmbFloorType.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 17);
            this.label3.TabIndex = 7;
            this.label3.Text = "相对标高(mm):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(34, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "标高(F):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 9;
            this.label1.Text = "楼板(类型)";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DrawLineFloorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 179);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbFloorType);
            this.Controls.Add(this.cmbFloorLevel);
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkKeepLine);
            this.Controls.Add(this.radbuiltFloor);
            this.Controls.Add(this.radSturcturalFloor);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DrawLineFloorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "草图生成楼板";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LineToFloorForm_FormClosed);
            this.Load += new System.EventHandler(this.DrawLineFloorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
