/*
 * Holds the wall cut mode chosen on an image-list button, along with the walls, outline count and
 * SelfEsc flag that a caller sets. Load attaches the button's click handler. Each click parses the
 * clicked item's text into a WallCutMode and stores it. LZWallCut.WallCut reads WallsCutMode after
 * every picked point, so a click on the still-open form changes how the current wall is cut.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

using System.Resources;


namespace JALNENIA.BIM.RevitToolBox.WallCut
{
    public class WallCutForm : RevitToolFormBase
    {
        /// <summary>
        /// Holds the enum's zero value until the first valid click.
        /// </summary>
        private WallCutMode m_wallCutSetting;  //剪切方式     
        /// <summary>
        /// Only this property changes it. Nothing else in this class writes it.
        /// </summary>
        private bool m_blSelfEsc;             //是否第一个墙吃掉第二个墙

        public WallCutMode WallsCutMode
        {
            get
            {
                return m_wallCutSetting;
            }
            // Private set: within this form, only the cut-mode button click changes the mode.
            private set
            {
                m_wallCutSetting = value;
            }
        }

        /// <summary>
        /// 要切割的墙
        /// </summary>
        public List<Wall> WallList { get; set; }

        /// <summary>
        /// 切割轮廓数
        /// </summary>
        public int OutlineNum { get; set; }

        /// <summary>
        /// A plain stored flag. This form only keeps the value the caller sets.
        /// </summary>
        public bool SelfEsc
        {
            get
            {
                return m_blSelfEsc;
            }
            set
            {
                m_blSelfEsc = value;
            }
        }

        //构造函数//进入剪切界面
        public WallCutForm()
        {
            // Builds the controls and hooks Load. ilbCutMode gets no click handler until Load
            // runs.
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WallCutForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The click handler is attached on Load rather than in InitializeComponent. Load
                // runs once per form instance, so the handler is attached once.
                ImageListButton.ImageListButtonEventHandler BtnClickEvents1 = new ImageListButton.ImageListButtonEventHandler(ilbCutMode_Click);
                ilbCutMode.Click += BtnClickEvents1;
            }
            catch (Exception ex)
            {
                // A failure here is only logged. The form stays open, but clicks then leave the
                // mode unchanged.
                RevitAddInUtility.Log4jLog4Net.Log.Info("Unhandled " + ex.ToString());
            }
        }

        /// <summary>
        /// 切换剪切方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ilbCutMode_Click(object sender, ImageListButtonEventArgs e)
        {
            try
            {
                // The clicked item's text is parsed as an integer and cast, so "2" gives
                // (WallCutMode)2. Text that is not a number throws, is logged, and leaves the mode
                // unchanged.
                WallsCutMode = (WallCutMode)Convert.ToInt32(e.Text);
            }
            catch (Exception ex)
            {
                RevitAddInUtility.Log4jLog4Net.Log.Info("Unhandled " + ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                {
                    // The container owns the image list, so the list is released here. ilbCutMode
                    // and label1 are disposed with the base form's Controls.
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        //WallCutForm.resources
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallCutForm));
            this.components = new System.ComponentModel.Container();
            this.iglSelectType = new System.Windows.Forms.ImageList(this.components);
            this.ilbCutMode = new JALNENIA.BIM.RevitToolBox.ImageListButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // iglSelectType
            // 
            resources.ApplyResources(this.iglSelectType, "iglSelectType");
            this.iglSelectType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iglSelectType.ImageStream")));
            this.iglSelectType.TransparentColor = System.Drawing.Color.Transparent;
            this.iglSelectType.Images.SetKeyName(0, "button_1.png");
            this.iglSelectType.Images.SetKeyName(1, "button_2.png");
            this.iglSelectType.Images.SetKeyName(2, "button_4.png");
            this.iglSelectType.Images.SetKeyName(3, "button_5.png");
            // 
            // ilbCutMode
            // 
            this.ilbCutMode.BackColor = System.Drawing.Color.Transparent;
            this.ilbCutMode.CornerRadius = ((ushort)(4));
            resources.ApplyResources(this.ilbCutMode, "ilbCutMode");
            this.ilbCutMode.Text = null;
            this.ilbCutMode.TextColor = System.Drawing.SystemColors.ControlText;
            this.ilbCutMode.TextCoord = new System.Drawing.Point(18, 8);
            this.ilbCutMode.ImageList = this.iglSelectType;
            this.ilbCutMode.ImageIndex = 1;
            this.ilbCutMode.ItemCount = 2;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // WallCutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ilbCutMode);
            resources.ApplyResources(this, "$this");
            this.Name = "WallCutForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.WallCutForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The text of its items is what ilbCutMode_Click parses, so that text must be an integer
        /// that names a WallCutMode value.
        /// </summary>
        private ImageListButton ilbCutMode;
        /// <summary>
        /// Holds four images keyed by file name, loaded from the form's resource stream.
        /// </summary>
        private System.Windows.Forms.ImageList iglSelectType;
        private System.Windows.Forms.Label label1;
    }
}
