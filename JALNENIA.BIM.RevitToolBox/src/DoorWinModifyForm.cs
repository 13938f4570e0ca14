/*
 * A small dialog with two check boxes for flipping doors and windows inside-out and left-right.
 * Callers read the choices through FaceFlipChecked and HandFlipChecked after showing it; the form
 * itself changes nothing in the model. Both boxes share FlipChange, which adds a tick mark to the
 * box's own text or removes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 门窗调整
    /// </summary>
    public class DoorWinModifyForm : RevitToolFormBase
    {
        private System.ComponentModel.IContainer components;
        private CheckBox chb_FaceFlip;
        private CheckBox chb_HandFlip;
        private GroupBox groupsel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoorWinModifyForm"/> class.
        /// </summary>
        public DoorWinModifyForm()
        {
            InitializeComponent();
            // Set after InitializeComponent, so FixedSingle replaces the FixedDialog style chosen
            // there.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Load += new System.EventHandler(this.DoorWinModifyForm_Load);
        }

        /// <summary>
        /// FlipChange
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FlipChange(object sender, EventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox != null)
            {
                // The first two characters choose the label set: 内外 means the face-flip box, and
                // anything else means the hand-flip box. Both labels set here are longer than two
                // characters, so Substring stays in range.
                string str = checkbox.Text.Substring(0, 2);
                if (str== "内外")
                {
                    if(checkbox.Checked) 
                        checkbox.Text = "内外翻转√";
                    else
                        checkbox.Text = "内外翻转";
                } 
                else
                {
                    if (checkbox.Checked)
                        checkbox.Text = "左右翻转√";
                    else
                        checkbox.Text = "左右翻转";
                }
            }
        }

        /// <summary>
        /// FaceFlipChecked
        /// </summary>
        public bool FaceFlipChecked
        {
            get
            {
                return this.chb_FaceFlip.Checked;
            }
        }

        /// <summary>
        /// HandFlipChecked
        /// </summary>
        public bool HandFlipChecked
        {
            get
            {
                return this.chb_HandFlip.Checked;
            }
        }

        /// <summary>
        /// DoorWinModifyForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DoorWinModifyForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_FaceFlip = new System.Windows.Forms.CheckBox();
            this.chb_HandFlip = new System.Windows.Forms.CheckBox();
            this.groupsel = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // chb_FaceFlip
            // 
            this.chb_FaceFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_FaceFlip.Location = new System.Drawing.Point(16, 35);
            this.chb_FaceFlip.Name = "chb_FaceFlip";
            this.chb_FaceFlip.Size = new System.Drawing.Size(239, 24);
            this.chb_FaceFlip.TabIndex = 1;
            this.chb_FaceFlip.Text = "内外翻转";
            this.chb_FaceFlip.CheckedChanged += new System.EventHandler(this.FlipChange);
            // 
            // chb_HandFlip
            // 
            this.chb_HandFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_HandFlip.Location = new System.Drawing.Point(16, 72);
            this.chb_HandFlip.Name = "chb_HandFlip";
            this.chb_HandFlip.Size = new System.Drawing.Size(239, 23);
            this.chb_HandFlip.TabIndex = 2;
            this.chb_HandFlip.Text = "左右翻转";
            this.chb_HandFlip.CheckedChanged += new System.EventHandler(this.FlipChange);
            // 
            // groupsel
            // 
            this.groupsel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupsel.Location = new System.Drawing.Point(0, 10);
            this.groupsel.Name = "groupsel";
            this.groupsel.Size = new System.Drawing.Size(273, 143);
            this.groupsel.TabIndex = 6;
            this.groupsel.TabStop = false;
            this.groupsel.Text = "门窗类型设置";
            // 
            // DoorWinModifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 155);
            this.Controls.Add(this.chb_FaceFlip);
            this.Controls.Add(this.chb_HandFlip);
            this.Controls.Add(this.groupsel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoorWinModifyForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "门窗调整";
            this.ResumeLayout(false);
        }

 

    }
}
