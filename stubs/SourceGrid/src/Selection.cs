// Replacement of SourceGrid's selection (the library is not served here): the selected cells of a grid and its active cell.
using System.Collections.Generic;
using System.Linq;

namespace SourceGrid
{
    public class SelectionBase
    {
        readonly Grid grid;
        /// <summary>The selected cells, each as row * 65536 + column.</summary>
        readonly HashSet<long> cells = new HashSet<long>();

        internal SelectionBase(Grid grid)
        {
            this.grid = grid;
        }

        /// <summary>The cell that has the focus; (-1, -1) when none has.</summary>
        public Position ActivePosition { get; private set; } = new Position(-1, -1);

        /// <summary>Moves the focus to position; resetSelection: the selection becomes that cell alone.</summary>
        public void Focus(Position position, bool resetSelection)
        {
            ActivePosition = position;
            if (resetSelection) cells.Clear();
            cells.Add(Key(position.Row, position.Column));
            grid.Touch();
        }

        /// <summary>The selected cells, one range each.</summary>
        public RangeRegion GetSelectionRegion() =>
            new RangeRegion(cells.Select(k => new Position((int)(k >> 16), (int)(k & 0xFFFF))).Select(p => new Range(p, p)));

        /// <summary>Unselects everything; mantainFocus keeps the active cell selected.</summary>
        public void ResetSelection(bool mantainFocus)
        {
            cells.Clear();
            if (mantainFocus && ActivePosition.Row >= 0) cells.Add(Key(ActivePosition.Row, ActivePosition.Column));
            grid.Touch();
        }

        /// <summary>Selects (or, with select false, unselects) the region's cells that lie in the grid.</summary>
        public void SelectRange(RangeRegion region, bool select)
        {
            foreach (Range r in region.Ranges)
            {
                for (int row = System.Math.Max(0, r.Start.Row); row <= r.End.Row && row < grid.RowsCount; row++)
                    for (int col = System.Math.Max(0, r.Start.Column); col <= r.End.Column && col < grid.ColumnsCount; col++)
                        Set(row, col, select);
            }
            grid.Touch();
        }

        internal bool IsSelected(int row, int column) => cells.Contains(Key(row, column));

        internal bool RowSelected(int row) => cells.Any(k => (int)(k >> 16) == row);

        public void SelectRow(int row, bool select)
        {
            if (row < 0) return;
            for (int col = 0; col < grid.ColumnsCount; col++) Set(row, col, select);
            grid.Touch();
        }

        /// <summary>Takes the user's selection and active cell from the display.</summary>
        internal void FromView(IEnumerable<Position> selected, Position? active)
        {
            cells.Clear();
            foreach (Position p in selected) cells.Add(Key(p.Row, p.Column));
            if (active.HasValue) ActivePosition = active.Value;
        }

        void Set(int row, int column, bool select)
        {
            if (select) cells.Add(Key(row, column)); else cells.Remove(Key(row, column));
        }

        static long Key(int row, int column) => ((long)row << 16) | (uint)(column & 0xFFFF);
    }
}
