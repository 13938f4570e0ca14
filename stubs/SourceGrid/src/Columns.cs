// Replacement of SourceGrid's columns (the library is not served here): a grid's columns with their captions and widths.
using System.Collections;
using System.Collections.Generic;

namespace SourceGrid
{
    public class Column
    {
        int width = Grid.DefaultColumnWidth;
        internal Grid Grid;

        /// <summary>A column headed by caption (none: null).</summary>
        public Column(string caption)
        {
            Caption = caption;
        }

        internal string Caption { get; }

        public int Width
        {
            get { return width; }
            set { width = value; Grid?.Touch(); }
        }
    }

    public class GridColumns : IEnumerable<Column>
    {
        readonly Grid grid;
        readonly List<Column> columns = new List<Column>();

        internal GridColumns(Grid grid)
        {
            this.grid = grid;
        }

        public int Count => columns.Count;

        public Column this[int index] => columns[index];

        public void Add(Column column)
        {
            column.Grid = grid;
            columns.Add(column);
            grid.Touch();
        }

        /// <summary>Adds a column with no caption and returns it.</summary>
        public Column Add()
        {
            var column = new Column(null);
            Add(column);
            return column;
        }

        /// <summary>Removes the column and each row's cell in it.</summary>
        public void RemoveAt(int index)
        {
            columns.RemoveAt(index);
            foreach (Row row in grid.Rows)
            {
                if (index < row.Cells.Count) row.Cells.RemoveAt(index);
            }
            grid.Touch();
        }

        /// <summary>Removes every column and every row's cells.</summary>
        public void Clear()
        {
            columns.Clear();
            foreach (Row row in grid.Rows) row.Cells.Clear();
            grid.Touch();
        }

        public IEnumerator<Column> GetEnumerator() => columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
