// Replacement of SourceGrid's rows (the library is not served here): a grid's rows, each holding its cells by column, its height, tag and selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SourceGrid
{
    public class RowInfo
    {
        int height = Grid.DefaultRowHeight;
        /// <summary>The grid whose rows hold this row.</summary>
        internal Grid Grid;

        public object Tag { get; set; }

        public int Height
        {
            get { return height; }
            set { height = value; Grid?.Touch(); }
        }

        /// <summary>Whether the row's cells are selected; setting it selects or unselects them all.</summary>
        public bool Selected
        {
            get { return Grid != null && Grid.Selection.RowSelected(Grid.Rows.IndexOf((Row)this)); }
            set { Grid?.Selection.SelectRow(Grid.Rows.IndexOf((Row)this), value); }
        }
    }

    public class Row : RowInfo
    {
        public Row()
        {
            Cells = new RowCells(this);
        }

        /// <summary>The row's cells, by column; a column past the last cell is empty.</summary>
        public RowCells Cells { get; }

        public Cells.ICell this[int column] => column < Cells.Count ? Cells[column] : null;
    }

    public class RowCells : Collection<Cells.ICell>
    {
        readonly Row row;

        internal RowCells(Row row)
        {
            this.row = row;
        }

        protected override void InsertItem(int index, Cells.ICell item)
        {
            Own(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Cells.ICell item)
        {
            Own(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            row.Grid?.Touch();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            row.Grid?.Touch();
        }

        void Own(Cells.ICell item)
        {
            var cell = item as Cells.Cell;
            if (cell != null) cell.Row = row;
            row.Grid?.Touch();
        }
    }

    public class GridRows : IEnumerable<Row>
    {
        readonly Grid grid;
        readonly List<Row> rows = new List<Row>();

        internal GridRows(Grid grid)
        {
            this.grid = grid;
        }

        public int Count => rows.Count;

        public Row this[int index]
        {
            get { return rows[index]; }
            set { rows[index] = Own(value); grid.Touch(); }
        }

        public void Add(Row row)
        {
            rows.Add(Own(row));
            grid.Touch();
        }

        /// <summary>Inserts an empty row at index.</summary>
        public void Insert(int index)
        {
            rows.Insert(index, Own(new Row()));
            grid.Touch();
        }

        public int IndexOf(Row row) => rows.IndexOf(row);

        public void Remove(RowInfo row)
        {
            rows.Remove(row as Row);
            grid.Touch();
        }

        public void Clear()
        {
            rows.Clear();
            grid.Touch();
        }

        public void ForEach(Action<Row> action) => rows.ForEach(action);

        public IEnumerator<Row> GetEnumerator() => rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void RemoveAt(int index)
        {
            rows.RemoveAt(index);
            grid.Touch();
        }

        Row Own(Row row)
        {
            row.Grid = grid;
            return row;
        }
    }
}
