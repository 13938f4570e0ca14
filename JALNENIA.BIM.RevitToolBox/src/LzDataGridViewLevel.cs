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
        /// base.OnMouseUp is skipped only for a right click outside that state, so the MouseUp
        /// handler does not show the menu; every other button gets the grid's own mouse-up.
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
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Delete runs only when no row is selected or every selected row has cells 0 to 10 filled.
        /// Only the first selected row is removed, by its grid index, so grid row order must match
        /// the DataTable row order.
        /// </summary>
        private void LzDataGridViewLevel_DeleteClick(object sender, EventArgs e)
        {
            // 不绑定DataTable的标高表（DrawLevel）由表的窗口删除行
            if (this.DataSource == null)
            {
                ColumnDelete?.Invoke(this, e);
                return;
            }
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
            // 不绑定DataTable的标高表（DrawLevel）由表的窗口增加行
            if (this.DataSource == null)
            {
                ColumnEdit?.Invoke(this, e);
                return;
            }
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

        /// <summary>
        /// 标高表的列：标高名称、层高（始终）、标高值（米）
        /// </summary>
        public enum EDataGridViewColumns
        {
            LevelHead,
            storyNumber,
            LevelValues
        }

        /// <summary>
        /// 增加行（右键菜单“增加”）
        /// </summary>
        public event EventHandler ColumnEdit;

        /// <summary>
        /// 删除行（右键菜单“删除”）
        /// </summary>
        public event EventHandler ColumnDelete;

        /// <summary>
        /// 标高值改变（由InvokeColumnValueChanged引发，行索引为-1）
        /// </summary>
        public event DataGridViewCellEventHandler ColumnValueChanged;

        public event DataGridViewCellCancelEventHandler LzCellBeginEdit { add { CellBeginEdit += value; } remove { CellBeginEdit -= value; } }
        public event DataGridViewCellEventHandler LzCellEndEdit { add { CellEndEdit += value; } remove { CellEndEdit -= value; } }
        public event DataGridViewCellValidatingEventHandler LzCellValidating { add { CellValidating += value; } remove { CellValidating -= value; } }
        public event DataGridViewEditingControlShowingEventHandler LzEditingControlShowing { add { EditingControlShowing += value; } remove { EditingControlShowing -= value; } }
        public event KeyEventHandler LzKeyUp { add { KeyUp += value; } remove { KeyUp -= value; } }

        /// <summary>
        /// 按行、列取单元格
        /// </summary>
        public new DataGridViewCell this[int rowIndex, int columnIndex]
        {
            get { return base[columnIndex, rowIndex]; }
        }

        /// <summary>
        /// 表格本身（开始、结束初始化）
        /// </summary>
        public DataGridView View
        {
            get { return this; }
        }

        public int ColumnsCount
        {
            get { return this.ColumnCount; }
        }

        public int ColumHeadWith
        {
            get { return this.RowHeadersWidth; }
        }

        /// <summary>
        /// 设置所有列的宽度
        /// </summary>
        public int DefaultColumnWidth
        {
            set
            {
                foreach (DataGridViewColumn column in this.Columns)
                    column.Width = Math.Max(value, column.MinimumWidth);
            }
        }

        /// <summary>
        /// 当前单元格所在的行；没有当前单元格时为0
        /// </summary>
        public int FocusRowIndex
        {
            get { return this.CurrentCellAddress.Y < 0 ? 0 : this.CurrentCellAddress.Y; }
        }

        public LzSelection CurrentSelection
        {
            get { return new LzSelection(this); }
        }

        public LzSelection Selection
        {
            get { return this.CurrentSelection; }
        }

        /// <summary>
        /// 使某个单元格成为当前单元格
        /// </summary>
        public void FocusCell(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 0 && rowIndex < this.RowCount && columnIndex >= 0 && columnIndex < this.ColumnCount)
                this.CurrentCell = base[columnIndex, rowIndex];
        }

        /// <summary>
        /// 新增行先显示上一行的层高
        /// </summary>
        public void SetCellValueToPreviewText(int rowIndex)
        {
            if (rowIndex > 0)
                this[rowIndex, (int)EDataGridViewColumns.storyNumber].Value = this[rowIndex - 1, (int)EDataGridViewColumns.storyNumber].Value;
        }

        /// <summary>
        /// 设置一行的标高名称与标高值（args: 名称, 标高值），并由标高值重算上下的层高
        /// </summary>
        public void UpdateRow(int rowIndex, string[] args)
        {
            this[rowIndex, (int)EDataGridViewColumns.LevelHead].Value = args[0];
            this[rowIndex, (int)EDataGridViewColumns.LevelValues].Value = Convert.ToDouble(args[1]);
            this.UpdateStoryByLevelValues();
        }

        /// <summary>
        /// 删除行后，由余下各行的标高值重算层高
        /// </summary>
        public void RemoveRowByView(LzCellView view)
        {
            this.UpdateStoryByLevelValues();
        }

        /// <summary>
        /// 引发标高值改变事件
        /// </summary>
        public void InvokeColumnValueChanged()
        {
            ColumnValueChanged?.Invoke(this, new DataGridViewCellEventArgs((int)EDataGridViewColumns.LevelValues, -1));
        }

        /// <summary>
        /// 层高 = 上一层的标高值 - 本层的标高值；最高一层保留原层高
        /// </summary>
        private void UpdateStoryByLevelValues()
        {
            int count = this.AllowUserToAddRows ? this.RowCount - 1 : this.RowCount;
            for (int i = 0; i + 1 < count; i++)
            {
                double story = Convert.ToDouble(this[i + 1, (int)EDataGridViewColumns.LevelValues].Value) - Convert.ToDouble(this[i, (int)EDataGridViewColumns.LevelValues].Value);
                this[i, (int)EDataGridViewColumns.storyNumber].Value = Math.Round(story, 3);
            }
        }

        /// <summary>
        /// 表格的选择：选中的单元格，及其所在的列
        /// </summary>
        public class LzSelection
        {
            private readonly LzDataGridViewLevel m_dgv;

            public LzSelection(LzDataGridViewLevel dgv)
            {
                this.m_dgv = dgv;
            }

            public bool EnableMultiSelection
            {
                set { m_dgv.MultiSelect = value; }
            }

            /// <summary>
            /// 为false时不选中没有数据的新行
            /// </summary>
            public bool SelectRowWithNoData
            {
                set
                {
                    if (!value && m_dgv.AllowUserToAddRows)
                        foreach (DataGridViewCell cell in m_dgv.Rows[m_dgv.RowCount - 1].Cells)
                            cell.Selected = false;
                }
            }

            /// <summary>
            /// 选中的单元格，按行、列的顺序
            /// </summary>
            public List<LzCell> GetSelectionCells()
            {
                return m_dgv.SelectedCells.OfType<LzCell>().OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).ToList();
            }

            /// <summary>
            /// 选中单元格所在的列；没有选中时为当前单元格的列（清除选择不移走当前单元格）
            /// </summary>
            public List<int> SelectionColumns
            {
                get
                {
                    List<int> columns = GetSelectionCells().Select(c => c.ColumnIndex).Distinct().ToList();
                    if (columns.Count == 0 && m_dgv.CurrentCell != null)
                        columns.Add(m_dgv.CurrentCell.ColumnIndex);
                    return columns;
                }
            }

            public void Clear()
            {
                m_dgv.ClearSelection();
            }

            public bool BeginEdit(bool selectAll)
            {
                return m_dgv.CurrentCell != null && m_dgv.BeginEdit(selectAll);
            }

            /// <summary>
            /// 只选中一个单元格
            /// </summary>
            public void SetSelection(int rowIndex, int columnIndex)
            {
                m_dgv.ClearSelection();
                if (rowIndex >= 0 && rowIndex < m_dgv.RowCount && columnIndex >= 0 && columnIndex < m_dgv.ColumnCount)
                    m_dgv[rowIndex, columnIndex].Selected = true;
            }
        }
    }
}
