// Replacement of ReoGrid's cells (the library is not served here): a cell keeps its data, format, span, borders and style.
using System.Drawing;
using unvell.ReoGrid.DataFormat;

namespace unvell.ReoGrid
{
    /// <summary>A cell as the old single-sheet API named it: its displayed text and its style.</summary>
    public class ReoGridCell
    {
        public object Data { get; set; }

        public string Display => Data == null ? "" : Data.ToString();

        public CellStyle Style { get; } = new CellStyle();
    }

    /// <summary>A worksheet cell. A merged range's top-left cell holds the spans; the other cells of the range have spans of 0.</summary>
    public class Cell : ReoGridCell
    {
        public string DisplayText => Display;

        public CellDataFormatFlag DataFormat { get; set; }

        public int Rowspan { get; internal set; } = 1;

        public int Colspan { get; internal set; } = 1;

        public CellBorders Border { get; } = new CellBorders();
    }

    public class CellStyle
    {
        public ReoGridHorAlign HAlign { get; set; }
        public ReoGridVerAlign VAlign { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color TextColor { get; set; } = Color.Black;
        public double FontSize { get; set; } = 9;
        public string FontName { get; set; } = "Arial";
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikethrough { get; set; }
    }

    public class CellBorders
    {
        public RangeBorderStyle Top { get; set; }
        public RangeBorderStyle Right { get; set; }
        public RangeBorderStyle Bottom { get; set; }
        public RangeBorderStyle Left { get; set; }
    }

    public struct RangeBorderStyle
    {
        public BorderLineStyle Style { get; set; }
        public Color Color { get; set; }
    }

    public enum BorderLineStyle { None, Solid, Dashed, Dotted, DoubleLine, DashDot, DashDotDot, BoldSolid, BoldSolidStrong }

    /// <summary>Numbered as the spreadsheet files number them, so that the project's casts to and from NPOI's alignments keep the value.</summary>
    public enum ReoGridHorAlign { General = 0, Left = 1, Center = 2, Right = 3 }

    /// <summary>In ReoGrid's order: General (drawn as Bottom) comes first.</summary>
    public enum ReoGridVerAlign { General, Top, Middle, Bottom }
}

namespace unvell.ReoGrid.DataFormat
{
    public enum CellDataFormatFlag { General, Number, Text }
}
