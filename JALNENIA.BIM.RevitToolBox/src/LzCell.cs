/*
 * A DataGridView text cell for the level table, with shortcuts to its owning row and column. Its
 * View property wraps the cell to read the text shown or being edited and to start editing. Row
 * and Column are null while the cell is not in a grid.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标高表（LzDataGridViewLevel）的单元格
    /// </summary>
    public class LzCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// 只读的单元格：不能编辑，所在行也不能删除
        /// </summary>
        public bool LzReadOnly
        {
            get { return this.ReadOnly; }
        }

        /// <summary>
        /// 所在的行
        /// </summary>
        public DataGridViewRow Row
        {
            get { return this.OwningRow; }
        }

        /// <summary>
        /// 所在的列
        /// </summary>
        public DataGridViewColumn Column
        {
            get { return this.OwningColumn; }
        }

        /// <summary>
        /// 单元格的显示与编辑
        /// </summary>
        public LzCellView View
        {
            // A new wrapper is created on each access. It holds only the cell, so nothing is
            // shared between wrappers.
            get { return new LzCellView(this); }
        }
    }

    /// <summary>
    /// 单元格的显示：编辑中的文字，开始编辑
    /// </summary>
    public class LzCellView
    {
        private readonly LzCell m_cell;

        public LzCellView(LzCell cell)
        {
            this.m_cell = cell;
        }

        /// <summary>
        /// 单元格显示（或正在编辑）的文字
        /// </summary>
        public string ValueText
        {
            // Inside a grid, EditedFormattedValue includes text still being typed. Outside a grid,
            // the raw Value is used. Convert.ToString turns null into an empty string.
            get { return System.Convert.ToString(m_cell.DataGridView == null ? m_cell.Value : m_cell.EditedFormattedValue); }
        }

        /// <summary>
        /// 使单元格成为当前单元格并开始编辑
        /// </summary>
        public bool BeginEdit(bool selectAll)
        {
            DataGridView dgv = m_cell.DataGridView;
            // A RowIndex below 0 means the cell has no concrete row, so editing is refused and
            // false is returned.
            if (dgv == null || m_cell.RowIndex < 0)
                return false;
            // The cell must become current first, because DataGridView.BeginEdit edits the current
            // cell.
            dgv.CurrentCell = m_cell;
            return dgv.BeginEdit(selectAll);
        }
    }
}
