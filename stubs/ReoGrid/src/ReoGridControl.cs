// Replacement of ReoGrid's grid control (the library is not served here): it holds the worksheets, shows the current one,
// loads a workbook's sheets and values through NPOI, and keeps the old single-sheet members that read the current sheet.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;

namespace unvell.ReoGrid
{
    public class ReoGridControl : Control
    {
        readonly List<Worksheet> worksheets = new List<Worksheet>();
        Worksheet current;

        public ReoGridControl()
        {
            current = new Worksheet("Sheet1");
            worksheets.Add(current);
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public IEnumerable<Worksheet> Worksheets => worksheets.AsReadOnly();

        public Worksheet CurrentWorksheet
        {
            get { return current; }
            set
            {
                if (!worksheets.Contains(value)) throw new ArgumentException("The worksheet is not in this grid.");
                current = value;
                Invalidate();
            }
        }

        /// <summary>Replaces the sheets with the workbook's (.xls or .xlsx), each cell holding the text of its value.</summary>
        public void Load(string path)
        {
            IWorkbook book;
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read))
                book = WorkbookFactory.Create(file);
            var sheets = new List<Worksheet>();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet source = book.GetSheetAt(i);
                var sheet = new Worksheet(source.SheetName);
                var rows = Enumerable.Range(0, source.LastRowNum + 1).Select(source.GetRow).Where(r => r != null).ToList();
                sheet.SetRows(Math.Max(sheet.RowCount, source.LastRowNum + 1));
                sheet.SetCols(Math.Max(sheet.ColumnCount, rows.Select(r => (int)r.LastCellNum).DefaultIfEmpty(0).Max()));
                // Only cell texts are copied: merges, styles, borders, row heights and column
                // widths in the file are not read, unlike ReoGrid's own loader, which brings them
                // in.
                foreach (ICell cell in rows.SelectMany(r => r.Cells).Where(c => c.CellType != CellType.Blank))
                    sheet.Cells[cell.RowIndex, cell.ColumnIndex].Data = cell.ToString();
                sheets.Add(sheet);
            }
            if (sheets.Count == 0) throw new IOException("The workbook has no sheet: " + path);
            worksheets.Clear();
            worksheets.AddRange(sheets);
            CurrentWorksheet = sheets[0];
        }

        public int RowCount => current.RowCount;

        public int ColCount => current.ColumnCount;

        public ushort GetRowHeight(int row) => current.GetRowHeight(row);

        public ushort GetColumnWidth(int col) => current.GetColumnWidth(col);

        /// <summary>The current sheet's cell, or null where none was ever made.</summary>
        public ReoGridCell GetCell(int row, int col) => current.CellAt(row, col, false);

        /// <summary>Draws the current sheet from the top-left: back colours, grid lines, borders and the aligned texts of the cells.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int y = 0;
            // This stub paints the sheet from the control's top-left corner with no row or column
            // headers and no scrolling, unlike ReoGrid, which shows headers and scroll bars. Rows
            // or columns past the control's size are never drawn.
            for (int r = 0; r < current.RowCount && y < Height; y += current.GetRowHeight(r++))
            {
                int x = 0;
                for (int c = 0; c < current.ColumnCount && x < Width; x += current.GetColumnWidth(c++))
                {
                    Cell cell = current.CellAt(r, c, false);
                    if (cell != null && (cell.Rowspan == 0 || cell.Colspan == 0)) continue;
                    int w = Enumerable.Range(c, cell?.Colspan ?? 1).Sum(i => (int)current.GetColumnWidth(i));
                    int h = Enumerable.Range(r, cell?.Rowspan ?? 1).Sum(i => (int)current.GetRowHeight(i));
                    var box = new Rectangle(x, y, w, h);
                    if (cell != null && cell.Style.BackColor.A != 0)
                        using (var back = new SolidBrush(cell.Style.BackColor)) g.FillRectangle(back, box);
                    g.DrawRectangle(Pens.LightGray, box);
                    if (cell == null) continue;
                    DrawBorder(g, cell.Border.Top, box.Left, box.Top, box.Right, box.Top);
                    DrawBorder(g, cell.Border.Bottom, box.Left, box.Bottom, box.Right, box.Bottom);
                    DrawBorder(g, cell.Border.Left, box.Left, box.Top, box.Left, box.Bottom);
                    DrawBorder(g, cell.Border.Right, box.Right, box.Top, box.Right, box.Bottom);
                    var style = (cell.Style.Bold ? FontStyle.Bold : 0) | (cell.Style.Italic ? FontStyle.Italic : 0) | (cell.Style.Strikethrough ? FontStyle.Strikeout : 0);
                    using (var font = new Font(cell.Style.FontName, (float)cell.Style.FontSize, style))
                    using (var text = new SolidBrush(cell.Style.TextColor))
                    using (var format = new StringFormat
                    {
                        Alignment = cell.Style.HAlign == ReoGridHorAlign.Center ? StringAlignment.Center : cell.Style.HAlign == ReoGridHorAlign.Right ? StringAlignment.Far : StringAlignment.Near,
                        LineAlignment = cell.Style.VAlign == ReoGridVerAlign.Middle ? StringAlignment.Center : cell.Style.VAlign == ReoGridVerAlign.Top ? StringAlignment.Near : StringAlignment.Far,
                    })
                        g.DrawString(cell.DisplayText, font, text, box, format);
                }
            }
        }

        static void DrawBorder(Graphics g, RangeBorderStyle border, int x0, int y0, int x1, int y1)
        {
            if (border.Style == BorderLineStyle.None) return;
            bool bold = border.Style == BorderLineStyle.BoldSolid || border.Style == BorderLineStyle.BoldSolidStrong;
            using (var pen = new Pen(border.Color.IsEmpty ? Color.Black : border.Color, bold ? 2 : 1))
            {
                if (border.Style == BorderLineStyle.Dashed) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                else if (border.Style == BorderLineStyle.Dotted) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                else if (border.Style == BorderLineStyle.DashDot) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                else if (border.Style == BorderLineStyle.DashDotDot) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                g.DrawLine(pen, x0, y0, x1, y1);
            }
        }
    }
}
