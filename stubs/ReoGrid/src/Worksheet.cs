// Replacement of ReoGrid's worksheet (the library is not served here): a sheet of cells with its row and column counts, sizes and merges.
using System;
using System.Collections.Generic;
using System.Linq;

namespace unvell.ReoGrid
{
    public class Worksheet
    {
        readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        readonly List<ushort> rowHeights = new List<ushort>();
        readonly List<ushort> columnWidths = new List<ushort>();

        internal Worksheet(string name)
        {
            Name = name;
            SetRows(100);
            SetCols(26);
            Cells = new CellCollection(this);
        }

        public string Name { get; set; }

        public int RowCount => rowHeights.Count;

        public int ColumnCount => columnWidths.Count;

        /// <summary>The last row that holds data or a merge, 0 on an empty sheet.</summary>
        public int MaxContentRow => Used.Select(k => (int)(k >> 32)).DefaultIfEmpty(0).Max();

        public int MaxContentCol => Used.Select(k => (int)(k & 0xffffffff)).DefaultIfEmpty(0).Max();

        IEnumerable<long> Used => cells.Where(c => c.Value.Data != null || c.Value.Rowspan != 1 || c.Value.Colspan != 1).Select(c => c.Key);

        public CellCollection Cells { get; }

        /// <summary>The cell at the position, made on first use.</summary>
        internal Cell CellAt(int row, int col, bool create)
        {
            if (row < 0 || row >= RowCount || col < 0 || col >= ColumnCount)
                throw new ArgumentOutOfRangeException(nameof(row), "The cell (" + row + ", " + col + ") is outside the sheet.");
            long key = ((long)row << 32) | (uint)col;
            Cell cell;
            if (!cells.TryGetValue(key, out cell) && create) cells[key] = cell = new Cell();
            return cell;
        }

        public ushort GetRowHeight(int row) => rowHeights[row];

        public ushort GetColumnWidth(int col) => columnWidths[col];

        /// <summary>New rows are 20 pixels high; rows cut off lose their cells.</summary>
        public void SetRows(int rows) => Resize(rowHeights, rows, 20, k => (int)(k >> 32) >= rows);

        /// <summary>New columns are 70 pixels wide; columns cut off lose their cells.</summary>
        public void SetCols(int cols) => Resize(columnWidths, cols, 70, k => (int)(k & 0xffffffff) >= cols);

        void Resize(List<ushort> sizes, int count, ushort size, Func<long, bool> cut)
        {
            if (count < 0) throw new ArgumentOutOfRangeException(nameof(count));
            while (sizes.Count < count) sizes.Add(size);
            if (sizes.Count > count) sizes.RemoveRange(count, sizes.Count - count);
            foreach (long key in cells.Keys.Where(cut).ToList()) cells.Remove(key);
        }

        public void SetRowsHeight(int row, int count, ushort height)
        {
            for (int i = row; i < row + count; i++) rowHeights[i] = height;
        }

        public void SetColumnsWidth(int col, int count, ushort width)
        {
            for (int i = col; i < col + count; i++) columnWidths[i] = width;
        }

        /// <summary>Merges the range into its top-left cell, which keeps its data; the other cells are emptied.</summary>
        public void MergeRange(int row, int col, int rows, int cols)
        {
            if (rows < 1 || cols < 1) throw new ArgumentOutOfRangeException(nameof(rows), "A merged range holds at least one cell.");
            CellAt(row + rows - 1, col + cols - 1, false);
            for (int r = row; r < row + rows; r++)
                for (int c = col; c < col + cols; c++)
                {
                    Cell cell = CellAt(r, c, true);
                    bool first = r == row && c == col;
                    cell.Rowspan = first ? rows : 0;
                    cell.Colspan = first ? cols : 0;
                    if (!first) cell.Data = null;
                }
        }

        public class CellCollection
        {
            readonly Worksheet sheet;
            internal CellCollection(Worksheet sheet) { this.sheet = sheet; }

            public Cell this[int row, int col] => sheet.CellAt(row, col, true);
        }
    }
}
