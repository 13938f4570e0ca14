// Replacement of SourceGrid's DevAge helpers (the library is not served here): the border and alignment values of a cell view, and the data view that binds a table to a grid.
using System.Data;
using System.Drawing;

namespace DevAge.Drawing
{
    /// <summary>One line of a cell's border.</summary>
    public struct BorderLine
    {
        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        internal Color Color { get; }
        internal int Width { get; }
    }

    /// <summary>A cell's border: the line drawn at its right side and the one at its bottom.</summary>
    public struct RectangleBorder
    {
        public RectangleBorder(BorderLine right, BorderLine bottom)
        {
            Right = right;
            Bottom = bottom;
        }

        internal BorderLine Right { get; }
        internal BorderLine Bottom { get; }
    }

    /// <summary>Where a cell's text is placed; the default (no value) is the grid's own, middle left.</summary>
    public enum ContentAlignment
    {
        MiddleCenter = 32
    }
}

namespace DevAge.ComponentModel
{
    /// <summary>A table handed to a grid as its data source.</summary>
    public class BoundDataView
    {
        public BoundDataView(DataTable table)
        {
            DataSource = table;
        }

        public DataTable DataSource { get; }
    }
}
