using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标高导入专用的LZDataGridview, 其余用途的不可用
    /// 标高DataGridView控件
    /// </summary>
    public class LzDataGridViewLevel : LzDataGridView
    {
        /// <summary>
        /// This field and the Strip property hide the base ones. The base constructor runs first
        /// and builds its own menu and handlers, and line 577 then replaces the grid's menu with
        /// this one.
        /// </summary>
        ContextMenuStrip strip;

        public ContextMenuStrip Strip
        {
            get { return strip; }
        }

        public LzDataGridViewLevel()
        {
            this.MouseUp += new MouseEventHandler(LzDataGridViewLevel_MouseUp);
            System.Windows.Forms.ToolStripMenuItem strip2;
            System.Windows.Forms.ToolStripSeparator strip3;
            System.Windows.Forms.ToolStripMenuItem strip4;
            System.Windows.Forms.ToolStripSeparator strip5;
            System.Windows.Forms.ToolStripMenuItem strip6;
            System.Windows.Forms.ToolStripSeparator strip7;
            System.Windows.Forms.ToolStripMenuItem strip8;
            //
            // strip
            //
            strip = new ContextMenuStrip();
            strip.MouseLeave += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    strip.Visible = false;
                }
            );
            strip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
            strip2=new ToolStripMenuItem("增加"),
            strip3=new ToolStripSeparator(),
            strip4=new ToolStripMenuItem("复制"),
            strip5=new ToolStripSeparator(),
          
            strip6=new ToolStripMenuItem("粘贴"),
            strip7=new ToolStripSeparator(),
            
            strip8=new ToolStripMenuItem("删除")});
            this.ContextMenuStrip = strip;

            //绑定添加点击事件
            strip2.Click += new EventHandler(LzDataGridViewLevel_AddClick);
           
            //绑定删除点击事件
            strip8.Click += new EventHandler(LzDataGridViewLevel_DeleteClick);
            //绑定复制点击事件
            strip4.Click += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    CopyClick();
                }
            );
            //绑定粘贴点击事件
            strip6.Click += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    StickClick();
                }
            );
            //绑定剪切点击事件
            strip6.Click += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    CutClick();
                }
            );
        }

        private void LzDataGridViewLevel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                strip.Visible = true;
            }
            else
            {
                strip.Visible = false;
            }
        }

        /// <summary>
        /// The right-click menu is shown only when the first row's header text contains "新的".
        /// base.OnMouseUp is called only in that case, so MouseUp handlers are not raised on other
        /// clicks.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {            
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // An empty grid or a missing header value gives "", which keeps the menu hidden.
                string strRow = this.Rows.Count == 0 || this.Rows[0].HeaderCell.Value == null ? "" : this.Rows[0].HeaderCell.Value.ToString();
                if (strRow.Contains("新的"))//新建的状态下应用右键
                {
                    strip.Visible = true;
                    base.OnMouseUp(e);
                }
                else
                {
                    strip.Visible = false;
                }
            }
            else
            {
                strip.Visible = false;
            }
        }

        /// <summary>
        /// Delete runs only when no row is selected or every selected row has cells 0 to 10 filled.
        /// Only the first selected row is removed, by its grid index, so grid row order must match
        /// the DataTable row order.
        /// </summary>
        private void LzDataGridViewLevel_DeleteClick(object sender, EventArgs e)
        {
            if (HaveNullValue())
            {
                // DataSource must be a DataTable; otherwise dtBind is null and the removal throws.
                DataTable dtBind = this.DataSource as DataTable;
                if (this.SelectedRows.Count < 1)
                    return;
                int index = this.SelectedRows[0].Index;
                dtBind.Rows.RemoveAt(index);
                if (this.RowCount == 1)
                    dtBind.Clear();
            }
            else
                MessageBox.Show("标高过程值不全，不得批量删除！");
        }

        /// <summary>
        /// Inserts a blank row marked "新的" in column 0 above the first selected row. Nothing
        /// happens without a selection.
        /// </summary>
        private void LzDataGridViewLevel_AddClick(object sender, EventArgs e)
        {
            DataTable dtBind = this.DataSource as DataTable;
            if (this.SelectedRows.Count < 1)
                return;
            int index = this.SelectedRows[0].Index;
            DataRow drNew = dtBind.NewRow();
            drNew[0] = "新的";
            dtBind.Rows.InsertAt(drNew, index);
        }

        /// <summary>
        /// With a selection, the new row goes above the first selected row; without one it is
        /// appended at the end. Both paths mark column 0 with "新的".
        /// </summary>
        protected override void AddClick()
        {
            if (HaveNullValue())
            {
                DataTable dtBind = this.DataSource as DataTable;
                DataRow drNew = dtBind.NewRow();
                if (this.SelectedRows.Count > 0)
                {
                    int index = this.SelectedRows[0].Index;
                    drNew[0] = "新的";
                    dtBind.Rows.InsertAt(drNew, index);
                }
                else
                {
                    dtBind.Rows.Add(drNew);
                    int count = dtBind.Rows.Count;
                    // Marks the just-appended row, which is always the last one.
                    dtBind.Rows[count - 1][0] = "新的";
                }
                return; 
            }
            else
                MessageBox.Show("标高过程值不全，不得批量导入！");
          
        }

        /// <summary>
        /// Copy, cut and delete only reach the base hooks, which are empty.
        /// </summary>
        protected override void CopyClick()
        {
            if (HaveNullValue())
            {
                base.CopyClick();
            }
        }

        protected override void CutClick()
        {
            if (HaveNullValue())
            {
                base.CutClick();
            }
        }

        protected override void DeleteClick()
        {
            if (HaveNullValue())
            {
                base.DeleteClick();
            }
        }

        /// <summary>
        /// Returns false when any of cells 0 to 10 is null or has empty text. The row must have at
        /// least 11 columns or the Cells indexer throws.
        /// </summary>
        private bool HaveNullValue(int index)
        {

            if (string.IsNullOrEmpty(this.Rows[index].Cells[10].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[9].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[8].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[7].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[6].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[5].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[4].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[3].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[2].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[1].Value?.ToString())
                || string.IsNullOrEmpty(this.Rows[index].Cells[0].Value?.ToString())
                )
                return false;
            else
                return true;
        }

        /// <summary>
        /// 复制时调用，行检查确认无空值
        /// </summary>
        /// <returns></returns>
        private bool HaveNullValue()
        {
            // With no selection the check passes. Otherwise it fails at the first selected row
            // that has an empty cell.
            if (this.SelectedRows.Count ==0)
            {
                return true;
            }
            if (this.SelectedRows.Count > 0)
            {
                for (int i = 0; i < this.SelectedRows.Count; i++)
                {
                    var rowIndex = this.SelectedRows[i].Index;
                    if (!HaveNullValue(rowIndex))
                        return false;
                }
            }
            return true;
        }
    }
}
