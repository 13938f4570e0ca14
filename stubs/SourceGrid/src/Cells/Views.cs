// Replacement of SourceGrid's cell views (the library is not served here): the colours, border, alignment and wrapping that the grid draws a cell with.
using System.Drawing;

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        Color BackColor { get; set; }
    }

    public class ViewBase : IView
    {
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;
        public DevAge.Drawing.RectangleBorder Border { get; set; } =
            new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Color.LightGray, 1), new DevAge.Drawing.BorderLine(Color.LightGray, 1));
        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; }
        public bool WordWrap { get; set; }
        /// <summary>Whether the text is drawn underlined, as a link.</summary>
        internal bool Underline;
    }

    public class Cell : ViewBase
    {
    }

    public class ColumnHeader : ViewBase
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }
    }

    public class Link : Cell
    {
        public Link()
        {
            ForeColor = Color.Blue;
            Underline = true;
        }
    }
}
