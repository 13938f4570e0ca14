/*
 * Tests three features: copying a grid to an Excel file and back, drawing a grid as a table in a
 * Revit plan view, and compiling and running C# text at run time. Table() builds a small styled
 * grid that the Excel round trip, the failure test and the drawing test all use. Every file path
 * comes from TempFile with a fresh GUID, so the theory's cases never share a file. The Excel test
 * writes with ReoGrid2Excel, checks the workbook through NPOI, then reads it back with
 * Excel2ReoGrid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using RevitHost;
using unvell.ReoGrid;
using Xunit;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The Excel transfer of the grid, tables drawn into Revit, run-time C# code.</summary>
    public class ExcelTransferTests
    {
        /// <summary>
        /// Each call builds a new name in the temp folder. With an empty extension, the failure
        /// test uses the name as a folder that does not exist.
        /// </summary>
        static string TempFile(string extension) =>
            Path.Combine(Path.GetTempPath(), "c7-" + Guid.NewGuid() + extension);

        /// <summary>A grid of 3 rows and 3 columns: a bold, centred, middle-aligned, red-filled, bordered title merged over two columns, a number and a top-aligned text.</summary>
        static ReoGridControl Table()
        {
            var grid = new ReoGridControl();
            Worksheet sheet = grid.CurrentWorksheet;
            sheet.SetRows(3);
            sheet.SetCols(3);
            sheet.SetColumnsWidth(0, 1, 100);
            sheet.SetRowsHeight(1, 1, 30);
            Cell title = sheet.Cells[0, 0];
            title.Data = "名称";
            title.Style.Bold = true;
            title.Style.HAlign = ReoGridHorAlign.Center;
            title.Style.VAlign = ReoGridVerAlign.Middle;
            title.Style.BackColor = Color.Red;
            title.Border.Bottom = new RangeBorderStyle { Style = BorderLineStyle.BoldSolid, Color = Color.Black };
            // Merges one row and two columns from the title cell, which is why the read-back
            // expects Colspan 2 and Rowspan 1.
            sheet.MergeRange(0, 0, 1, 2);
            sheet.Cells[1, 0].Data = 12.5;
            sheet.Cells[2, 2].Data = "墙 A";
            sheet.Cells[2, 2].Style.HAlign = ReoGridHorAlign.Right;
            sheet.Cells[2, 2].Style.VAlign = ReoGridVerAlign.Top;
            return grid;
        }

        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void WorkbookWrittenAndReadBackKeepsValuesMergesSizesAndStyles(string extension)
        {
            string path = TempFile(extension);
            var excel = new ReoGridExcel();
            // LastError is the assertion message, so a failed write shows its reason.
            Assert.True(excel.ReoGrid2Excel(Table(), path), excel.LastError);
            using (var file = File.OpenRead(path))
            {
                NPOI.SS.UserModel.ISheet written = NPOI.SS.UserModel.WorkbookFactory.Create(file).GetSheetAt(0);
                // ReoGrid's Middle is checked to arrive in the written file as NPOI's Center, and
                // Top as Top.
                Assert.Equal(NPOI.SS.UserModel.VerticalAlignment.Center, written.GetRow(0).GetCell(0).CellStyle.VerticalAlignment);
                Assert.Equal(NPOI.SS.UserModel.VerticalAlignment.Top, written.GetRow(2).GetCell(2).CellStyle.VerticalAlignment);
            }

            var grid = new ReoGridControl();
            Assert.True(excel.Excel2ReoGrid(path, grid), excel.LastError);
            Worksheet sheet = grid.CurrentWorksheet;
            Assert.Equal("名称", sheet.Cells[0, 0].Data);
            // The number 12.5 comes back as the text "12.5", not as a double.
            Assert.Equal("12.5", sheet.Cells[1, 0].Data);
            Assert.Equal("墙 A", sheet.Cells[2, 2].Data);
            Assert.Equal(2, sheet.Cells[0, 0].Colspan);
            Assert.Equal(1, sheet.Cells[0, 0].Rowspan);
            Assert.Equal(101, sheet.GetColumnWidth(0));
            Assert.Equal(30, sheet.GetRowHeight(1));
            Cell title = sheet.Cells[0, 0];
            Assert.True(title.Style.Bold);
            Assert.Equal(ReoGridHorAlign.Center, title.Style.HAlign);
            Assert.Equal(BorderLineStyle.BoldSolid, title.Border.Bottom.Style);
            Assert.Equal(ReoGridHorAlign.Right, sheet.Cells[2, 2].Style.HAlign);
            Assert.Equal(ReoGridVerAlign.Middle, title.Style.VAlign);
            Assert.Equal(ReoGridVerAlign.Top, sheet.Cells[2, 2].Style.VAlign);
            Assert.False(sheet.Cells[2, 2].Style.Bold);
            Assert.Equal(Color.Red.ToArgb(), title.Style.BackColor.ToArgb());

            // Several thousand filled cells share their styles, so the last one keeps its own.
            var big = new ReoGridControl();
            big.CurrentWorksheet.SetRows(100);
            big.CurrentWorksheet.SetCols(50);
            // Cell i goes to row i / 50 and column i % 50, so 5000 cells fill all 100 × 50 cells.
            // For example, i = 4999 lands on row 99, column 49, the cell bolded next.
            for (int i = 0; i < 5000; i++) big.CurrentWorksheet.Cells[i / 50, i % 50].Data = i;
            big.CurrentWorksheet.Cells[99, 49].Style.Bold = true;
            Assert.True(excel.ReoGrid2Excel(big, path), excel.LastError);
            using (var file = File.OpenRead(path))
            {
                NPOI.SS.UserModel.IWorkbook book = NPOI.SS.UserModel.WorkbookFactory.Create(file);
                Assert.True(book.GetSheetAt(0).GetRow(99).GetCell(49).CellStyle.GetFont(book).IsBold);
            }
        }

        [Fact]
        public void TransferFailuresAreReportedInLastError()
        {
            var excel = new ReoGridExcel();
            // The "none" folder sits under a path that was never created, so the write must fail.
            Assert.False(excel.ReoGrid2Excel(Table(), Path.Combine(TempFile(""), "none", "table.xlsx")));
            Assert.NotEmpty(excel.LastError);
            // A fresh temp name was never written, so the read must fail.
            Assert.False(excel.Excel2ReoGrid(TempFile(".xls"), new ReoGridControl()));
            Assert.NotEmpty(excel.LastError);
        }

        [Theory]
        [InlineData(100)]
        [InlineData(10)]
        public void TableDrawnIntoTheViewMakesItsLinesTextsAndGroups(int scale)
        {
            string model = TempFile(".xml");
            // The model has level 2, plan view 3 as the active view with the theory's scale, and
            // text note type 6, which the draw call uses. Both scales must pass the same
            // assertions.
            File.WriteAllText(model, "<model title=\"T\" activeView=\"3\">" +
                "<element id=\"2\" class=\"Level\" name=\"Level 1\"/>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"2\"><param name=\"View Scale\" bip=\"VIEW_SCALE\" type=\"Integer\" value=\"" + scale + "\"/></element>" +
                "<element id=\"6\" class=\"TextNoteType\" name=\"3.5mm\"/></model>");
            Host host = AddIns.Start(model);
            Document doc = host.Document();
            using (var t = new Transaction(doc, "table"))
            {
                t.Start();
                new LZReoGridToRevit(doc, Table()).DrawToRevit(new XYZ(10, 20, 0), (TextNoteType)doc.GetElement(new ElementId(6)));
                t.Commit();
            }
            var lines = new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).Cast<DetailCurve>().ToList();
            // 3 rows and 3 columns: 4 row lines and 4 column lines, all in the plan.
            Assert.Equal(8, lines.Count);
            Assert.All(lines, l => Assert.Equal(3, l.OwnerViewId.IntegerValue));
            var notes = new FilteredElementCollector(doc).OfClass(typeof(TextNote)).Cast<TextNote>().ToList();
            Assert.Equal(new[] { "12.5", "名称", "墙 A" }, notes.Select(n => n.Text).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal(HorizontalTextAlignment.Center, notes.Single(n => n.Text == "名称").HorizontalAlignment);
            Assert.Equal(HorizontalTextAlignment.Right, notes.Single(n => n.Text == "墙 A").HorizontalAlignment);
            // The table's corner is the given point; the texts lie inside the table.
            var ends = lines.SelectMany(l => new[] { l.GeometryCurve.GetEndPoint(0), l.GeometryCurve.GetEndPoint(1) }).ToList();
            Assert.Equal(10, ends.Min(p => p.X), 6);
            Assert.Equal(20, ends.Max(p => p.Y), 6);
            Assert.All(notes, n => Assert.InRange(n.Coord.X, 10, ends.Max(p => p.X)));
            Assert.All(notes, n => Assert.InRange(n.Coord.Y, ends.Min(p => p.Y), 20));
            var groups = new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>().ToList();
            // One group holds the 8 lines and the other holds the 3 text notes. The merged title
            // makes one note, not two.
            Assert.Equal(2, groups.Count);
            Assert.Equal(8, groups.Single(g => g.GroupType.Name.StartsWith(LZString.Common_GridTextGroupType)).GetMemberIds().Count);
            Assert.Equal(3, groups.Single(g => g.GroupType.Name.StartsWith(LZString.Common_GridDataGroupType)).GetMemberIds().Count);
        }

        [Fact]
        public void RunTimeCSharpCodeCompilesAndRunsWithItsParameters()
        {
            // The code gets its argument through "reserve", cast here to a dictionary. With a = 3
            // it returns 3 × 2 + 1 = 7.
            var code = new CSCodeParse("var p = (System.Collections.Generic.Dictionary<string, object>)reserve; return (int)p[\"a\"] * 2 + 1;");
            Assert.Equal(7, code.Run(new Dictionary<string, object> { { "a", 3 } }));
            Assert.Null(code.Error);

            // The syntax error is reported in Error as soon as the object is built. Run then
            // returns null, and Error stays set.
            var wrong = new CSCodeParse("return 1 +;");
            Assert.NotEmpty(wrong.Error);
            Assert.Null(wrong.Run());
            Assert.NotEmpty(wrong.Error);
        }
    }
}
