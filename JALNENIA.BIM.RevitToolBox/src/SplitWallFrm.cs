using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Same level picker as SplitColumnFrm. The result is reported through
    /// RvtModalLessEvent.SplitWallTag when the window closes.
    /// </summary>
    public class SplitWallFrm : RevitToolFormBase
    {
        //外部设置用
        public RevitModalLessEvent RvtModalLessEvent { get; set; }

        /// <summary>
        /// 选择的标高
        /// </summary>
        public List<Level> SelectedLevels
        {
            // Built fresh on every read from the checked items, in list order.
            get
            {
                List<Level> selectedLevels = new List<Level>();
                for (int i = 0; i < lsvLevel.CheckedItems.Count; i++)
                {
                    selectedLevels.Add(lsvLevel.CheckedItems[i].Tag as Level);
                }
                return selectedLevels;
            }
        }

        public SplitWallFrm(List<Level> levels)
        {
            InitializeComponent();
            
            // Every level starts checked.
            levels.ForEach(InsertItem);
        }

        /// <summary>
        /// 全选按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lsvLevel.CheckedItems.Count; i++)
            {
                lsvLevel.CheckedItems[i].Checked = false;
            }

            for (int i = 0; i < lsvLevel.Items.Count; i++)
            {
                lsvLevel.Items[i].Checked = true;
            }
        }

        /// <summary>
        /// 全不选按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            // Iterates backwards because unchecking removes the item from CheckedItems. A forward
            // index would skip every other item.
            for (int i = lsvLevel.CheckedItems.Count - 1; i >= 0; i--)
            {
                lsvLevel.CheckedItems[i].Checked = false;
            }
        }

        /// <summary>
        /// 选择标高选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lsvLevel_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
        }

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only closes. The outcome is decided in SplitWallFrm_FormClosed, so closing by any
            // other means reports the same way.
            Close();
        }

        #region 辅助方法

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitWallFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // RvtModalLessEvent must be assigned before the form closes, or this throws.
            // SplitWallTag becomes true when at least one level is checked.
            if (SelectedLevels.Count == 0)
            {
                RvtModalLessEvent.SplitWallTag = false;
            }
            else
            {
                RvtModalLessEvent.SplitWallTag = true;
            }   
        }

        /// <summary>
        /// Insert level item to list view.
        /// </summary>
        /// <param name="level"></param>
        private void InsertItem(Level level)
        {
            ListViewItem item = new ListViewItem();
            item.Text = level.Name;
            item.Checked = true;
            // SelectedLevels casts this Tag back to Level.
            item.Tag = level;

            lsvLevel.Items.Add(item);
        }

        #endregion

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
            this.label1 = new System.Windows.Forms.Label();
            this.lsvLevel = new System.Windows.Forms.ListView();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "标高";
            // 
            // lsvLevel
            // 
            this.lsvLevel.CheckBoxes = true;
            this.lsvLevel.Location = new System.Drawing.Point(12, 27);
            this.lsvLevel.Name = "lsvLevel";
            this.lsvLevel.Size = new System.Drawing.Size(260, 260);
            this.lsvLevel.View = System.Windows.Forms.View.List;
            this.lsvLevel.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsvLevel_ItemChecked);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 296);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Location = new System.Drawing.Point(93, 296);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(75, 23);
            this.btnSelectNone.Text = "全不选";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(197, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确认";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SplitWallFrm
            // 
            this.ClientSize = new System.Drawing.Size(284, 331);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lsvLevel);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnSelectNone);
            this.Controls.Add(this.btnOK);
            this.Name = "SplitWallFrm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SplitWallFrm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListView lsvLevel;
    }
}
