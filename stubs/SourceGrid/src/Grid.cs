// Replacement of SourceGrid's Grid control (the library is not served here): a grid of cells kept by rows and columns, with spans, selection and controllers, drawn by a WinForms DataGridView inside.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;

namespace SourceGrid
{
    public enum EditableMode
    {
        None,
        Default
    }

    public abstract class GridVirtual : UserControl
    {
        /// <summary>The grid itself.</summary>
        public Grid Grid => (Grid)this;
    }

    /// <summary>
    /// Unlike SourceGrid, whose grid paints and scrolls its own cells, this stub keeps rows,
    /// columns and cells as a model and copies them into an inner WinForms DataGridView on each
    /// Render. Selection, editing, scrolling and frozen rows therefore follow that control's rules.
    /// </summary>
    public class Grid : GridVirtual
    {
        internal const int DefaultRowHeight = 20, DefaultColumnWidth = 60;

        readonly CellView view = new CellView();
        object dataSource;
        bool touched, quiet;

        public Grid()
        {
            Rows = new GridRows(this);
            Columns = new GridColumns(this);
            Selection = new SelectionBase(this);
            Controller = new ControllerContainer();
            view.Dock = DockStyle.Fill;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.RowHeadersVisible = false;
            view.ColumnHeadersVisible = false;
            view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            view.MultiSelect = true;
            view.BackgroundColor = SystemColors.Window;
            view.Owner = this;
            view.CellPainting += (s, e) => PaintCell(e);
            view.CellClick += (s, e) => CellClicked(e.RowIndex, e.ColumnIndex);
            view.CellValueChanged += (s, e) => { if (!quiet) UserValue(e.RowIndex, e.ColumnIndex, view[e.ColumnIndex, e.RowIndex].Value); };
            view.CellValidating += (s, e) => { if (!quiet) e.Cancel = FocusLeaving(e.RowIndex, e.ColumnIndex); };
            view.SelectionChanged += (s, e) => TakeSelection();
            view.CurrentCellChanged += (s, e) => TakeSelection();
            view.ColumnWidthChanged += (s, e) => { if (!quiet) Columns[e.Column.Index].Width = e.Column.Width; };
            view.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(view);
        }

        public GridRows Rows { get; }
        public GridColumns Columns { get; }
        public SelectionBase Selection { get; }
        public ControllerContainer Controller { get; }
        public int FixedRows { get; set; }
        public bool AutoStretchColumnsToFitWidth { get; set; }
        public bool AutoStretchRow { get; set; }
        public EditableMode EditableMode { get; set; } = EditableMode.Default;

        public int RowsCount
        {
            get { return Rows.Count; }
            set
            {
                while (Rows.Count < value) Rows.Add(new Row());
                while (Rows.Count > value) Rows.RemoveAt(Rows.Count - 1);
            }
        }

        public int ColumnsCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count < value) Columns.Add(new Column(null));
                while (Columns.Count > value) Columns.RemoveAt(Columns.Count - 1);
            }
        }

        /// <summary>The cell at row, column; null where there is none.</summary>
        public Cells.ICell this[int row, int column]
        {
            get { return Rows[row][column]; }
            set
            {
                var cells = Rows[row].Cells;
                while (cells.Count <= column) cells.Add(null);
                cells[column] = value;
            }
        }

        /// <summary>A BoundDataView: the grid shows its table, a heading per column and a row per table row.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Clear();
                DataTable table = (value as DevAge.ComponentModel.BoundDataView)?.DataSource;
                if (table == null) return;
                foreach (DataColumn c in table.Columns) Columns.Add(new Column(c.ColumnName));
                foreach (DataRow r in table.Rows)
                {
                    var row = new Row();
                    Rows.Add(row);
                    foreach (DataColumn c in table.Columns)
                        row.Cells.Add(c.DataType == typeof(bool)
                            ? new Cells.CheckBox(null, r[c] is bool && (bool)r[c])
                            : new Cells.Cell(r[c] is DBNull ? null : r[c], c.DataType));
                }
            }
        }

        /// <summary>Keeps the cells that lie within the new size.</summary>
        public void Redim(int rows, int columns)
        {
            RowsCount = rows;
            ColumnsCount = columns;
        }

        /// <summary>Removes every row and column.</summary>
        public void Clear()
        {
            Rows.Clear();
            Columns.Clear();
            Selection.ResetSelection(false);
        }

        /// <summary>Sizes each column to its widest text and each row to its tallest; cells spanning several columns or rows don't count.</summary>
        public void AutoSizeCells()
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                int width = TextRenderer.MeasureText(Columns[c].Caption ?? "", Font).Width;
                for (int r = 0; r < Rows.Count; r++)
                {
                    var cell = this[r, c] as Cells.Cell;
                    if (cell != null && cell.ColumnSpan == 1) width = Math.Max(width, TextRenderer.MeasureText(cell.DisplayText, Font).Width);
                }
                Columns[c].Width = width + 8;
            }
            for (int r = 0; r < Rows.Count; r++)
            {
                int height = Font.Height;
                for (int c = 0; c < Columns.Count; c++)
                {
                    var cell = this[r, c] as Cells.Cell;
                    if (cell != null && cell.RowSpan == 1) height = Math.Max(height, TextRenderer.MeasureText(cell.DisplayText, Font).Height);
                }
                Rows[r].Height = Math.Max(DefaultRowHeight, height + 6);
            }
        }

        /// <summary>The model changed: the display catches up when the window is idle (a change while it renders is drawn by that rendering).</summary>
        internal void Touch()
        {
            if (touched || quiet || !IsHandleCreated) return;
            touched = true;
            BeginInvoke((Action)Render);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Render();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Touch();
        }

        /// <summary>Brings the DataGridView in line with the rows, columns, cells and selection.</summary>
        void Render()
        {
            touched = false;
            quiet = true;
            try
            {
                Stretch();
                int columns = Columns.Count, rows = columns == 0 ? 0 : Rows.Count;
                if (view.RowCount > rows) view.RowCount = rows;
                if (view.ColumnCount != columns) view.ColumnCount = columns;
                for (int c = 0; c < columns; c++)
                {
                    view.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                    view.Columns[c].HeaderText = Columns[c].Caption ?? "";
                    view.Columns[c].Width = Math.Max(2, Columns[c].Width);
                }
                view.ColumnHeadersVisible = Columns.Any(c => !string.IsNullOrEmpty(c.Caption));
                if (view.RowCount < rows) view.RowCount = rows;
                for (int r = 0; r < rows; r++)
                {
                    view.Rows[r].Height = Math.Max(2, Rows[r].Height);
                    view.Rows[r].Frozen = r < FixedRows;
                    for (int c = 0; c < columns; c++) RenderCell(r, c);
                }
                var active = Selection.ActivePosition;
                if (active.Row >= 0 && active.Row < rows && active.Column >= 0 && active.Column < columns)
                    view.CurrentCell = view[active.Column, active.Row];
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < columns; c++)
                        view[c, r].Selected = Selection.IsSelected(r, c);
                view.Invalidate();
            }
            finally
            {
                quiet = false;
            }
        }

        void RenderCell(int r, int c)
        {
            var cell = this[r, c] as Cells.Cell;
            var combo = cell?.Editor as Cells.Editors.ComboBox;
            DataGridViewCell shown = view[c, r];
            if (combo != null && !(shown is DataGridViewComboBoxCell))
            {
                shown = new DataGridViewComboBoxCell();
                view.Rows[r].Cells[c] = shown;
            }
            else if (combo == null && !(shown is DataGridViewTextBoxCell))
            {
                shown = new DataGridViewTextBoxCell();
                view.Rows[r].Cells[c] = shown;
            }
            // The editor's Exclusive flag is never read here. A DataGridView drop-down lets the
            // user choose only from its items, so a non-exclusive list still takes no typed value,
            // unlike SourceGrid. The cell's current text is added as an item so that a value
            // outside the standard list can still be shown.
            if (combo != null)
            {
                var items = ((DataGridViewComboBoxCell)shown).Items;
                items.Clear();
                foreach (object v in combo.StandardValues) items.Add(v?.ToString() ?? "");
                if (cell.Value != null && !items.Contains(cell.DisplayText)) items.Add(cell.DisplayText);
            }
            int r0, c0;
            shown.Value = cell is Cells.CheckBox || Covering(r, c, out r0, out c0) != null ? null : cell?.DisplayText;
            shown.ReadOnly = EditableMode == EditableMode.None || cell == null || cell is Cells.CheckBox || !cell.Editable;
        }

        /// <summary>The cell whose span covers row, column (itself when it holds one), or null.</summary>
        Cells.Cell Covering(int row, int column, out int originRow, out int originColumn)
        {
            for (originRow = row; originRow >= 0; originRow--)
                for (originColumn = column; originColumn >= 0; originColumn--)
                {
                    var cell = this[originRow, originColumn] as Cells.Cell;
                    if (cell != null && (originRow != row || originColumn != column)
                        && originRow + cell.RowSpan > row && originColumn + cell.ColumnSpan > column) return cell;
                }
            originColumn = -1;
            return null;
        }

        /// <summary>Widens the columns (and, with AutoStretchRow, heightens the rows) to fill the control.</summary>
        void Stretch()
        {
            int width = view.ClientSize.Width - 2, total = Columns.Sum(c => c.Width);
            if (AutoStretchColumnsToFitWidth && Columns.Count > 0 && total < width)
            {
                int extra = (width - total) / Columns.Count;
                foreach (Column c in Columns) c.Width += extra;
            }
            int height = view.ClientSize.Height - 2 - (Columns.Any(c => !string.IsNullOrEmpty(c.Caption)) ? view.ColumnHeadersHeight : 0);
            total = Rows.Sum(r => r.Height);
            if (AutoStretchRow && Rows.Count > 0 && total < height)
            {
                int extra = (height - total) / Rows.Count;
                foreach (Row r in Rows) r.Height += extra;
            }
        }

        /// <summary>Draws a cell with its view: the cell's own, or the part of a spanning cell that covers it.</summary>
        void PaintCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= Rows.Count) return;
            int r0 = e.RowIndex, c0 = e.ColumnIndex;
            var cell = this[r0, c0] as Cells.Cell;
            int coverRow, coverColumn;
            var cover = Covering(r0, c0, out coverRow, out coverColumn);
            Rectangle bounds = e.CellBounds;
            if (cover != null)
            {
                cell = cover;
                r0 = coverRow;
                c0 = coverColumn;
                for (int c = c0; c < e.ColumnIndex; c++) bounds.X -= view.Columns[c].Width;
                for (int r = r0; r < e.RowIndex; r++) bounds.Y -= view.Rows[r].Height;
            }
            if (cell != null)
            {
                bounds.Width = Enumerable.Range(c0, Math.Min(cell.ColumnSpan, view.ColumnCount - c0)).Sum(c => view.Columns[c].Width);
                bounds.Height = Enumerable.Range(r0, Math.Min(cell.RowSpan, view.RowCount - r0)).Sum(r => view.Rows[r].Height);
            }
            var style = cell?.View as Cells.Views.ViewBase;
            bool selected = Selection.IsSelected(r0, c0);
            var state = e.Graphics.Save();
            e.Graphics.SetClip(e.CellBounds);
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : cell?.View?.BackColor ?? Color.White))
                e.Graphics.FillRectangle(back, bounds);
            Color fore = selected ? SystemColors.HighlightText : style?.ForeColor ?? Color.Black;
            if (cell is Cells.CheckBox)
            {
                var box = new Rectangle(bounds.X + 3, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, true.Equals(cell.Value) ? ButtonState.Checked : ButtonState.Normal);
                TextRenderer.DrawText(e.Graphics, cell.DisplayText, Font, new Rectangle(box.Right + 3, bounds.Y, bounds.Width - 19, bounds.Height), fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            else if (cell != null)
            {
                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | (style?.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
                    | (style != null && style.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
                using (var font = style != null && style.Underline ? new Font(Font, FontStyle.Underline) : null)
                    TextRenderer.DrawText(e.Graphics, cell.DisplayText, font ?? Font, Rectangle.Inflate(bounds, -2, 0), fore, flags);
            }
            var border = style?.Border ?? new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Color.LightGray, 1), new DevAge.Drawing.BorderLine(Color.LightGray, 1));
            if (border.Right.Width > 0)
                using (var pen = new Pen(border.Right.Color, border.Right.Width))
                    e.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            if (border.Bottom.Width > 0)
                using (var pen = new Pen(border.Bottom.Color, border.Bottom.Width))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            e.Graphics.Restore(state);
            e.Handled = true;
        }

        /// <summary>The user clicked a cell: a check box toggles, then the controllers hear of it.</summary>
        void CellClicked(int row, int column)
        {
            if (row < 0 || column < 0 || row >= Rows.Count) return;
            var box = this[row, column] as Cells.CheckBox;
            if (box != null && EditableMode != EditableMode.None)
            {
                box.Value = !true.Equals(box.Value);
                Bound(row, column, box.Value);
                Dispatch(row, column, (c, context) => c.OnValueChanged(context, EventArgs.Empty));
            }
            Dispatch(row, column, (c, context) => c.OnClick(context, EventArgs.Empty));
        }

        /// <summary>The user edited a cell's text: it becomes the cell's value in the editor's type.</summary>
        void UserValue(int row, int column, object text)
        {
            var cell = row >= 0 && column >= 0 && row < Rows.Count ? this[row, column] as Cells.Cell : null;
            if (cell == null) return;
            try
            {
                cell.Value = cell.Editor != null ? cell.Editor.Convert(text) : text;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                Touch();
                return;
            }
            Bound(row, column, cell.Value);
            Dispatch(row, column, (c, context) => c.OnValueChanged(context, EventArgs.Empty));
        }

        /// <summary>Writes a value that the user changed back into the bound table.</summary>
        void Bound(int row, int column, object value)
        {
            DataTable table = (dataSource as DevAge.ComponentModel.BoundDataView)?.DataSource;
            if (table != null && row < table.Rows.Count && column < table.Columns.Count) table.Rows[row][column] = value ?? DBNull.Value;
        }

        /// <summary>True when a controller keeps the focus in the cell.</summary>
        bool FocusLeaving(int row, int column)
        {
            var e = new CancelEventArgs();
            if (row >= 0 && column >= 0 && row < Rows.Count) Dispatch(row, column, (c, context) => c.OnFocusLeaving(context, e));
            return e.Cancel;
        }

        /// <summary>A key pressed on the active cell; true when a controller handled it.</summary>
        internal bool KeyPressed(Keys keyData)
        {
            Position p = Selection.ActivePosition;
            if (p.Row < 0 || p.Row >= Rows.Count) return false;
            var e = new KeyEventArgs(keyData);
            Dispatch(p.Row, p.Column, (c, context) => c.OnKeyDown(context, e));
            return e.Handled;
        }

        /// <summary>Calls the cell's controllers, then the grid's.</summary>
        void Dispatch(int row, int column, Action<ControllerBase, CellContext> call)
        {
            var context = new CellContext(this, new Position(row, column));
            var cell = this[row, column] as Cells.Cell;
            foreach (ControllerBase c in (cell?.Controllers ?? Enumerable.Empty<ControllerBase>()).Concat(Controller.Controllers).ToList())
                call(c, context);
            Touch();
        }

        void TakeSelection()
        {
            if (quiet) return;
            var current = view.CurrentCell;
            Selection.FromView(view.SelectedCells.Cast<DataGridViewCell>().Select(c => new Position(c.RowIndex, c.ColumnIndex)),
                current == null ? (Position?)null : new Position(current.RowIndex, current.ColumnIndex));
            view.Invalidate();
        }

        /// <summary>The DataGridView that draws the grid; it hands the keys to the grid's controllers first.</summary>
        class CellView : DataGridView
        {
            internal Grid Owner;

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (Owner.KeyPressed(keyData)) return true;
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }
}
