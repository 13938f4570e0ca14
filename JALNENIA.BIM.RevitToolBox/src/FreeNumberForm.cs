/*
 * Dialog for free room numbering with a start number, a prefix and suffix, and a numbering rule
 * chosen in cmbRule. It also offers a centre placement option and a room tag type picked through
 * the embedded LoadTypeCmbBtn. Load creates the validator, binds the rule list and selects the
 * first rule. It then wires the text boxes so that every edit recomputes the preview label through
 * UpdatePreResult. That method runs the start number through NumberManager.Convert with the chosen
 * rule and wraps it with the prefix and suffix. Callers read RoomNo and TagType, step the number
 * with NumberIncrease, and reach the type loader through TypeLoader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    public class FreeNumberForm : RevitToolFormBase
    {
        #region 控件

        /// <summary>
        /// 必须要的一个contaienr
        /// </summary>
        private System.ComponentModel.IContainer components;

        private WaterMarkTextBox txtStatNo;

        private System.Windows.Forms.TextBox txtPostfix;

        private System.Windows.Forms.TextBox txtPrefix;

        private System.Windows.Forms.Label lbResultText;

        private System.Windows.Forms.Label lbResult;

        private System.Windows.Forms.Label lbPostfix;

        private System.Windows.Forms.Label lbPrefix;

        private System.Windows.Forms.Label lbStatNo;

        public System.Windows.Forms.CheckBox chkAutoSwap;

        private System.Windows.Forms.ErrorProvider errorProvider1;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.ComboBox cmbRule;

        private System.Windows.Forms.Label label2;

        private LoadTypeCmbBtn loadTypeCmbBtn1;

        public System.Windows.Forms.CheckBox chkCenterTag;

        #endregion 控件

        private ControlValidator m_validator;
        /// <summary>
        /// Load assigns it, so it stays null until the form has loaded unless a caller sets it.
        /// </summary>
        public ControlValidator Validator { get; set; }

        /// <summary>
        /// The as cast yields null when the loader's selected type is not a RoomTagType.
        /// </summary>
        public RoomTagType TagType { get { return loadTypeCmbBtn1.GetSelectedType() as RoomTagType; } }
        public LoadTypeCmbBtn TypeLoader { get { return loadTypeCmbBtn1; } }
        /// <summary>
        /// The typed number is expanded to its full form with no increment before the prefix and
        /// suffix are added, so it can differ from the preview, which applies the chosen rule.
        /// </summary>
        public string RoomNo { get { return WithFix(FullLengthNo(this.txtStatNo.Text, 0)); } }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FreeNumberForm()
        {
            //UI界面初始化
            InitializeComponent();
        }
        #endregion

        #region 界面事件

        //界面加载事件
        private void FreeNumberForm_Load(object sender, EventArgs e)
        {
            // Built in Load rather than the constructor, after InitializeComponent has created
            // errorProvider1.
            this.m_validator = new ControlValidator(errorProvider1);
            this.Validator = m_validator;
            var source = FunctionRule.List;
            #region 填充下拉框
            // The binding's Format handler indexes the list by the current selection, so it relies
            // on SelectedIndex being valid when it fires.
            var col = cmbRule.DataBindings.Add("Tag", source, "");
            col.Format += (sender2, e2) => e2.Value = source[cmbRule.SelectedIndex].ToString();
            #endregion
            // The index is forced to the first rule so that the preview and the binding never see
            // -1.
            if (cmbRule.SelectedIndex < 0)
                cmbRule.SelectedIndex = 0;
            // Replaces the designer placeholder in lbResultText before any text handlers are
            // attached.
            UpdatePreResult();
            //如果编号区为空，则数字交换无效
            chkAutoSwap.Enabled = !String.IsNullOrEmpty(txtStatNo.Text);

            txtStatNo.TextChanged += (txt_TextChanged);
            txtPrefix.TextChanged += (txt_TextChanged);
            txtPostfix.TextChanged += (txt_TextChanged);

            // Losing focus also refreshes the preview, catching changes made without a TextChanged
            // event.
            txtStatNo.LostFocus += (txt_TextChanged);
        }

        /// <summary>
        /// Shared by the three text boxes and by the number box's LostFocus.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            UpdatePreResult();
        }

        /// <summary>
        /// Also fires when Load sets the index to 0, since this handler is wired in
        /// InitializeComponent.
        /// </summary>
        private void cmbRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreResult();
        }
        #endregion

        #region 界面相关
        /// <summary>
        /// 根据各控件的内容更新预览框的值
        /// </summary>
        private void UpdatePreResult()
        {
            // The rule index is cast straight to NumberRule, so the order of the combo items must
            // match that enum.
            string roomNo =
                NumberManager.Convert(this.txtStatNo.Text, (NumberRule)this.cmbRule.SelectedIndex);
            // For example prefix "A-", converted number "101" and an empty suffix show "A-101".
            this.lbResultText.Text = WithFix(roomNo);
        }
        /// <summary>
        /// 给通用编号加上前后缀，和具体业务联系起来
        /// </summary>
        private string WithFix(string roomNo)
        {
            return this.txtPrefix.Text + roomNo + this.txtPostfix.Text;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// With adding 0, as RoomNo passes, the text only goes through RoomNumber and back out as
        /// No; a non-zero value builds a second RoomNumber offset from the first.
        /// </summary>
        private string FullLengthNo(string noStr, int adding)
        {
            RoomNumber rn = new RoomNumber(noStr);
            if (adding != 0)
            {
                rn = new RoomNumber(rn, adding);
            }
            return rn.No;
        }

        /// <summary>
        /// Writing Text raises TextChanged, so once Load has run the preview updates as well.
        /// </summary>
        public void NumberIncrease()
        {
            var currentNo = NumberStringHelper.Resolve(txtStatNo.Text);
            // If the text cannot be resolved as a number it is left unchanged instead of failing.
            this.txtStatNo.Text = currentNo == null ? txtStatNo.Text : currentNo.Increase().ToString();
        }

        /// <summary>
        /// Returns the raw start number, without the prefix, the suffix or the expansion RoomNo
        /// applies.
        /// </summary>
        public string GetNextNumber()
        {
            return this.txtStatNo.Text;
        }

        #endregion

        /* General */
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// cmbRule holds five fixed entries in a drop-down list whose order maps onto NumberRule;
        /// chkAutoSwap starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtStatNo = new WaterMarkTextBox();
            this.txtPostfix = new System.Windows.Forms.TextBox();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lbResultText = new System.Windows.Forms.Label();
            this.lbResult = new System.Windows.Forms.Label();
            this.lbPostfix = new System.Windows.Forms.Label();
            this.lbPrefix = new System.Windows.Forms.Label();
            this.lbStatNo = new System.Windows.Forms.Label();
            this.chkAutoSwap = new System.Windows.Forms.CheckBox();
            this.chkCenterTag = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRule = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.loadTypeCmbBtn1 = new LoadTypeCmbBtn();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtStatNo
            // 
            this.txtStatNo.AutoSizeLength = 3;
            this.txtStatNo.Location = new System.Drawing.Point(142, 55);
            this.txtStatNo.Name = "txtStatNo";
            this.txtStatNo.Size = new System.Drawing.Size(138, 20);
            this.txtStatNo.TabIndex = 1;
            this.txtStatNo.WaterMark = "";
            this.txtStatNo.WaterMarkColor = System.Drawing.SystemColors.InactiveCaption;
            this.txtStatNo.WaterMarkFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // txtPostfix
            // 
            this.txtPostfix.Location = new System.Drawing.Point(142, 159);
            this.txtPostfix.Name = "txtPostfix";
            this.txtPostfix.Size = new System.Drawing.Size(138, 20);
            this.txtPostfix.TabIndex = 3;
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(142, 124);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(138, 20);
            this.txtPrefix.TabIndex = 2;
            // 
            // lbResultText
            // 
            this.lbResultText.Location = new System.Drawing.Point(142, 233);
            this.lbResultText.Name = "lbResultText";
            this.lbResultText.Size = new System.Drawing.Size(138, 75);
            this.lbResultText.TabIndex = 4;
            this.lbResultText.Text = "110\r\n111\r\n112\r\n113\r\n114";
            this.lbResultText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbResult
            // 
            this.lbResult.Location = new System.Drawing.Point(33, 233);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(59, 75);
            this.lbResult.TabIndex = 14;
            this.lbResult.Text = "预览";
            this.lbResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbPostfix
            // 
            this.lbPostfix.Location = new System.Drawing.Point(33, 159);
            this.lbPostfix.Name = "lbPostfix";
            this.lbPostfix.Size = new System.Drawing.Size(59, 20);
            this.lbPostfix.TabIndex = 15;
            this.lbPostfix.Text = "后缀";
            this.lbPostfix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbPrefix
            // 
            this.lbPrefix.Location = new System.Drawing.Point(33, 124);
            this.lbPrefix.Name = "lbPrefix";
            this.lbPrefix.Size = new System.Drawing.Size(59, 20);
            this.lbPrefix.TabIndex = 16;
            this.lbPrefix.Text = "前缀";
            this.lbPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbStatNo
            // 
            this.lbStatNo.Location = new System.Drawing.Point(33, 55);
            this.lbStatNo.Name = "lbStatNo";
            this.lbStatNo.Size = new System.Drawing.Size(59, 20);
            this.lbStatNo.TabIndex = 17;
            this.lbStatNo.Text = "起始编号";
            this.lbStatNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoSwap
            // 
            this.chkAutoSwap.AutoSize = true;
            this.chkAutoSwap.Checked = true;
            this.chkAutoSwap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoSwap.Location = new System.Drawing.Point(142, 94);
            this.chkAutoSwap.Name = "chkAutoSwap";
            this.chkAutoSwap.Size = new System.Drawing.Size(170, 17);
            this.chkAutoSwap.TabIndex = 0;
            this.chkAutoSwap.Text = "循环递增 例如：2，11开始";
            this.chkAutoSwap.UseVisualStyleBackColor = true;
            // 
            // chkCenterTag
            // 
            this.chkCenterTag.AutoSize = true;
            this.chkCenterTag.Location = new System.Drawing.Point(142, 201);
            this.chkCenterTag.Name = "chkCenterTag";
            this.chkCenterTag.Size = new System.Drawing.Size(96, 17);
            this.chkCenterTag.TabIndex = 5;
            this.chkCenterTag.Text = "放置在中心点";
            this.chkCenterTag.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkRate = 0;
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(33, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 20);
            this.label1.TabIndex = 22;
            this.label1.Text = "标签放置规则";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbRule
            // 
            this.cmbRule.DisplayMember = "DisplayString";
            this.cmbRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRule.FormattingEnabled = true;
            this.cmbRule.Items.AddRange(new object[] {
            "获取当前选中的房间标签",
            "获取当前选中的空间标签",
            "获取当前楼层的空间标签",
            "获取指定平面的空间标签",
            "已摆放房间和空间标签"});
            this.cmbRule.Location = new System.Drawing.Point(142, 19);
            this.cmbRule.Name = "cmbRule";
            this.cmbRule.Size = new System.Drawing.Size(138, 21);
            this.cmbRule.TabIndex = 0;
            this.cmbRule.SelectedIndexChanged += new System.EventHandler(this.cmbRule_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(33, 321);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 20);
            this.label2.TabIndex = 27;
            this.label2.Text = "房间标签";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // loadTypeCmbBtn1
            // 
            this.loadTypeCmbBtn1.Location = new System.Drawing.Point(142, 321);
            this.loadTypeCmbBtn1.Name = "loadTypeCmbBtn1";
            this.loadTypeCmbBtn1.Size = new System.Drawing.Size(138, 22);
            this.loadTypeCmbBtn1.TabIndex = 6;
            // 
            // FreeNumberForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 385);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.loadTypeCmbBtn1);
            this.Controls.Add(this.cmbRule);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkCenterTag);
            this.Controls.Add(this.chkAutoSwap);
            this.Controls.Add(this.lbStatNo);
            this.Controls.Add(this.lbPrefix);
            this.Controls.Add(this.lbPostfix);
            this.Controls.Add(this.lbResult);
            this.Controls.Add(this.lbResultText);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.txtPostfix);
            this.Controls.Add(this.txtStatNo);
            this.Name = "FreeNumberForm";
            this.Text = "自由编号";
            this.Load += new System.EventHandler(this.FreeNumberForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private bool LoadRoomTagTypes()
        {
            var list = (from t in new FilteredElementCollector(Global.Document).OfCategory(BuiltInCategory.OST_RoomTags).OfClass(typeof(FamilySymbol)).ToList<Element>().Cast<FamilySymbol>()
                        where t.Category.Name.Contains("房间")
                        select new
                        {
                            Name = t.FamilyName + ":" + t.Name,
                            Id = t.Id
                        }).ToList();
            return false;
        }
    }
}
