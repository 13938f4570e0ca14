using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    ///     拾取视图对话框
    /// </summary>
    internal sealed partial class PickViewPlanForm : RevitToolFormBase
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstViewPlan;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnSure;
        private System.ComponentModel.IContainer components = null;
        private string m_pickedViewName;

        public string PickedViewName
        {
            get
            {
                return this.m_pickedViewName;
            }
        }

        /// <summary>
        /// Only the keys (view names) are shown and returned. The View objects in the map are not
        /// kept.
        /// </summary>
        public PickViewPlanForm(Dictionary<string, Autodesk.Revit.DB.View> viewMap)
        {

            InitializeComponent();

            // Names containing '.' or ',' never reach the list.
            foreach (KeyValuePair<string, Autodesk.Revit.DB.View> k in viewMap)
            {
                //跳过名称中含有"."或","的视图
                if (k.Key.Contains('.') || k.Key.Contains(','))
                {
                    continue;
                }

                this.lstViewPlan.Items.Add(k.Key);
            }

            // Preselecting the first entry lets OK pick it without a click in the list. An empty
            // map leaves nothing selected.
            if (this.lstViewPlan.Items.Count > 0)
                this.lstViewPlan.SelectedIndex = 0;

        }


        /// <summary>
        /// Shared by the list's double-click and the OK button.
        /// </summary>
        private void lstViewPlan_DoubleClick(object sender, EventArgs e)
        {
            string message = null;
            // A selection that is only whitespace counts as empty. The stored name is trimmed, so
            // it can differ from a map key that has leading or trailing spaces.
            if (this.lstViewPlan.SelectedItem != null && this.lstViewPlan.SelectedItem.ToString().Trim().Length > 0)
            {
                //允许使用含有,的视图名称
                if (this.lstViewPlan.SelectedItem.ToString().Trim().Contains("."))
                {
                    message = "过滤器名称中不能包含小数点\".\"";
                }

                else
                {
                    // PickedViewName stays null unless this branch runs.
                    this.m_pickedViewName = this.lstViewPlan.SelectedItem.ToString().Trim();
                    message = "命令执行完毕！";
                }
            }
            else
            {
                message = "请输入非空的视图名称！";
            }
            if (message != null)
                RevitCommon.AlertMessage(message, MessageBoxIcon.Asterisk);
            // DialogResult is OK on every path, including an empty selection, so callers should
            // check PickedViewName as well.
            base.DialogResult = DialogResult.OK;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体初始化
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lstViewPlan = new System.Windows.Forms.ListBox();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "视图列表：";
            // 
            // lstViewPlan
            // 
            this.lstViewPlan.FormattingEnabled = true;
            this.lstViewPlan.ItemHeight = 12;
            this.lstViewPlan.Location = new System.Drawing.Point(12, 28);
            this.lstViewPlan.Name = "lstViewPlan";
            this.lstViewPlan.Size = new System.Drawing.Size(260, 220);
            this.lstViewPlan.TabIndex = 1;
            this.lstViewPlan.DoubleClick += new System.EventHandler(this.lstViewPlan_DoubleClick);
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(116, 258);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.lstViewPlan_DoubleClick);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(197, 258);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 3;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            // 
            // PickViewPlanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(284, 291);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.lstViewPlan);
            this.Controls.Add(this.label1);
            this.Name = "PickViewPlanForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择视图";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
