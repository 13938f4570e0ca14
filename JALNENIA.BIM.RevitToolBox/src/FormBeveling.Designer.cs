using JALNENIA.BIM.RevitCommonLib;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    partial class FormBeveling : RevitToolFormBase
    {
        ControlValidator m_validator;

        public double Distance1
        {
            get { return double.Parse(tbDistance1.Text); }
        }

        public double Distance2
        {
            get
            {
                return double.Parse(tbDistance2.Text);
            }
        }

        public JALNENIA.BIM.RevitCommonLib.ControlValidator Validator
        {
            get { return m_validator; }
        }

        public FormBeveling()
            : base("倒角")
        {
            InitializeComponent();
            m_validator = new JALNENIA.BIM.RevitCommonLib.ControlValidator();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        private void FormBeveling_Load(object sender, EventArgs e)
        {
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private Label lbDistance1;

        private Label lbDistance2;

        private TextBox tbDistance1;

        private TextBox tbDistance2;

        private Label lbUnit1;

        private Label lbUnit2;

        private ErrorProvider errorProvider;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"> 如果应释放托管资源，为 true；否则为 false。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBeveling));
            this.lbDistance1 = new System.Windows.Forms.Label();
            this.lbDistance2 = new System.Windows.Forms.Label();
            this.tbDistance1 = new System.Windows.Forms.TextBox();
            this.tbDistance2 = new System.Windows.Forms.TextBox();
            this.lbUnit1 = new System.Windows.Forms.Label();
            this.lbUnit2 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lbDistance1
            // 
            this.lbDistance1.AutoSize = true;
            this.lbDistance1.Location = new System.Drawing.Point(11, 28);
            this.lbDistance1.Name = "lbDistance1";
            this.lbDistance1.Size = new System.Drawing.Size(209, 12);
            this.lbDistance1.TabIndex = 0;
            this.lbDistance1.Text = "请填写连线两端延长线相交距离1：";
            // 
            // lbDistance2
            // 
            this.lbDistance2.AutoSize = true;
            this.lbDistance2.Location = new System.Drawing.Point(11, 66);
            this.lbDistance2.Name = "lbDistance2";
            this.lbDistance2.Size = new System.Drawing.Size(209, 12);
            this.lbDistance2.TabIndex = 1;
            this.lbDistance2.Text = "请填写连线两端延长线相交距离2：";
            // 
            // tbDistance1
            // 
            this.tbDistance1.Location = new System.Drawing.Point(238, 24);
            this.tbDistance1.Name = "tbDistance1";
            this.tbDistance1.Size = new System.Drawing.Size(110, 21);
            this.tbDistance1.TabIndex = 2;
            this.tbDistance1.Text = "50";
            // 
            // tbDistance2
            // 
            this.tbDistance2.Location = new System.Drawing.Point(238, 62);
            this.tbDistance2.Name = "tbDistance2";
            this.tbDistance2.Size = new System.Drawing.Size(110, 21);
            this.tbDistance2.TabIndex = 3;
            this.tbDistance2.Text = "50";
            // 
            // lbUnit1
            // 
            this.lbUnit1.AutoSize = true;
            this.lbUnit1.Location = new System.Drawing.Point(354, 28);
            this.lbUnit1.Name = "lbUnit1";
            this.lbUnit1.Size = new System.Drawing.Size(29, 12);
            this.lbUnit1.TabIndex = 0;
            this.lbUnit1.Text = "mm";
            // 
            // lbUnit2
            // 
            this.lbUnit2.AutoSize = true;
            this.lbUnit2.Location = new System.Drawing.Point(354, 66);
            this.lbUnit2.Name = "lbUnit2";
            this.lbUnit2.Size = new System.Drawing.Size(29, 12);
            this.lbUnit2.TabIndex = 0;
            this.lbUnit2.Text = "mm";
            // 
            // errorProvider
            // 
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // FormBeveling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(406, 107);
            this.Controls.Add(this.tbDistance2);
            this.Controls.Add(this.tbDistance1);
            this.Controls.Add(this.lbDistance2);
            this.Controls.Add(this.lbUnit2);
            this.Controls.Add(this.lbUnit1);
            this.Controls.Add(this.lbDistance1);
            this.Name = "FormBeveling";
            this.Load += new System.EventHandler(this.FormBeveling_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows 窗体设计器生成的代码

        #endregion Windows 窗体设计器生成的代码
    }
}
