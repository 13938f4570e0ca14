// Replacement of SourceGrid's positions, ranges and regions (the library is not served here), and the context handed to a cell controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SourceGrid
{
    public struct Position
    {
        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }

    /// <summary>
    /// A rectangle of cells, from Start to End. A range made from a row keeps that row, so that
    /// putting the range back into the rows puts the row itself there.
    /// </summary>
    public struct Range
    {
        internal Range(Position start, Position end, Row row = null)
        {
            Start = start;
            End = end;
            RowObject = row;
        }

        internal Position Start { get; }
        internal Position End { get; }
        internal Row RowObject { get; }

        public static implicit operator Range(Row row)
        {
            if (row == null) return default(Range);
            int index = row.Grid?.Rows.IndexOf(row) ?? -1;
            int last = Math.Max(0, (row.Grid?.Columns.Count ?? row.Cells.Count) - 1);
            return new Range(new Position(index, 0), new Position(index, last), row);
        }

        public static implicit operator Row(Range range) => range.RowObject;
    }

    /// <summary>A set of ranges, such as the selected cells.</summary>
    public class RangeRegion
    {
        readonly List<Range> ranges = new List<Range>();

        public RangeRegion(Range range)
        {
            ranges.Add(range);
        }

        internal RangeRegion(IEnumerable<Range> ranges)
        {
            this.ranges.AddRange(ranges);
        }

        internal IEnumerable<Range> Ranges => ranges;

        /// <summary>The rows that the region touches, in ascending order.</summary>
        public RowIndexCollection GetRowsIndex()
        {
            var rows = new RowIndexCollection();
            rows.AddRange(ranges.SelectMany(r => Enumerable.Range(r.Start.Row, r.End.Row - r.Start.Row + 1)).Distinct().OrderBy(i => i));
            return rows;
        }

        /// <summary>The smallest range holding the whole region, within the grid's cells.</summary>
        public Range GetBounds(Grid grid)
        {
            if (ranges.Count == 0) return default(Range);
            int top = Math.Max(0, ranges.Min(r => r.Start.Row)), left = Math.Max(0, ranges.Min(r => r.Start.Column));
            int bottom = Math.Min(grid.RowsCount - 1, ranges.Max(r => r.End.Row)), right = Math.Min(grid.ColumnsCount - 1, ranges.Max(r => r.End.Column));
            return new Range(new Position(top, left), new Position(bottom, right));
        }

        /// <summary>Moves every range of the region by rows (negative: up).</summary>
        public void TranslateRows(int rows)
        {
            for (int i = 0; i < ranges.Count; i++)
            {
                Range r = ranges[i];
                ranges[i] = new Range(new Position(r.Start.Row + rows, r.Start.Column), new Position(r.End.Row + rows, r.End.Column));
            }
        }
    }

    public class RowIndexCollection : List<int>
    {
    }

    /// <summary>The grid and the cell that a controller is called for.</summary>
    public class CellContext
    {
        internal CellContext(Grid grid, Position position)
        {
            Grid = grid;
            Position = position;
        }

        public Grid Grid { get; }
        public Position Position { get; }
    }
}
