using JALNENIA.BIM.RevitCommonLib;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class FormRounding : RevitToolFormBase
    {
        ControlValidator m_validator;

        public double RoundRadiu
        {
            get { return double.Parse(tbRoundDis.Text); }
        }

        public JALNENIA.BIM.RevitCommonLib.ControlValidator Validator
        {
            get { return m_validator; }
        }

        public FormRounding()
            : base("圆角")
        {
            InitializeComponent();
            m_validator = new JALNENIA.BIM.RevitCommonLib.ControlValidator();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        private void FormRounding_Load(object sender, EventArgs e)
        {
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private Label lbRoundDis;

        private TextBox tbRoundDis;

        private Label lbUnit;

        private ErrorProvider errorProvider;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRounding));
            this.lbRoundDis = new System.Windows.Forms.Label();
            this.tbRoundDis = new System.Windows.Forms.TextBox();
            this.lbUnit = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lbRoundDis
            // 
            this.lbRoundDis.AutoSize = true;
            this.lbRoundDis.Location = new System.Drawing.Point(13, 20);
            this.lbRoundDis.Name = "lbRoundDis";
            this.lbRoundDis.Size = new System.Drawing.Size(95, 12);
            this.lbRoundDis.TabIndex = 0;
            this.lbRoundDis.Text = "请填写圆角半径：";
            // 
            // tbRoundDis
            // 
            this.tbRoundDis.Location = new System.Drawing.Point(117, 16);
            this.tbRoundDis.Name = "tbRoundDis";
            this.tbRoundDis.Size = new System.Drawing.Size(135, 21);
            this.tbRoundDis.TabIndex = 1;
            this.tbRoundDis.Text = "50";
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new System.Drawing.Point(259, 20);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(29, 12);
            this.lbUnit.TabIndex = 0;
            this.lbUnit.Text = "mm";
            // 
            // errorProvider
            // 
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // FormRounding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(291, 94);
            this.Controls.Add(this.lbUnit);
            this.Controls.Add(this.tbRoundDis);
            this.Controls.Add(this.lbRoundDis);
            this.Name = "FormRounding";
            this.Load += new System.EventHandler(this.FormRounding_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows 窗体设计器生成的代码

        #endregion Windows 窗体设计器生成的代码
    }
}
