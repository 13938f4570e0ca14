/*
 * Runs the add-in's commands end to end against a host loaded from small XML models, then checks
 * the resulting document, the files on disk and the state of the forms. Model writes each model
 * into its own new temp folder. Line, Param and Column build the element fragments spliced into
 * it. Start queues any picked element ids before starting the host, so the picks must be known
 * before a command runs. Forms that a command shows are answered by the handler given to Person,
 * which returns false for forms it does not handle, and Person also collects the messages shown.
 * Results are read back with All, which collects every element of one class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using LBase;
using LBox;
using NPOI.XSSF.UserModel;
using RevitCommonLib.UI;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Boost lines, image and schedule export, batch print, colours by level, the tolerance table.</summary>
    public class BoostLineExportTests
    {
        /// <summary>
        /// GUID of the shared ImageName parameter that the image-export test adds to the plan. The
        /// export is read back through get_Parameter(Guid), so the GUID written into the XML and
        /// this constant must stay equal.
        /// </summary>
        const string ImageNameGuid = "6f1c2b7e-3a0d-4c52-9e8b-1d2a7c4e5f30";

        /// <summary>A model in a new folder: levels at the given elevations, a plan (id 3, active unless activeView says
        /// otherwise), 3D and elevation view types (4, 5), a text note type (6), a sheet (7), and the given elements.</summary>
        static string Model(string elements, string activeView = "3", params double[] levels)
        {
            // With no levels given, two are made, at elevations 0 and 10. Because levels is a
            // params array after the optional activeView, callers that pass levels must also pass
            // activeView, as the colour-by-level test does with "3".
            if (levels.Length == 0) levels = new[] { 0.0, 10 };
            // Levels get ids 100, 101, … and names Level 1, Level 2, …, so elevations 0, 4, 8 give
            // ids 100 to 102, named Level 1 to Level 3. Plan 3 is tied to id 100.
            string lv = string.Concat(levels.Select((e, i) => "<element id=\"" + (100 + i) + "\" class=\"Level\" name=\"Level " + (i + 1) +
                "\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"" + e + "\"/></element>"));
            // A fresh folder per model keeps exports written next to the model, such as the House
            // image folder, apart from the files of other runs.
            string dir = Path.Combine(Path.GetTempPath(), "c5-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "House.xml");
            File.WriteAllText(path, "<model title=\"House\" activeView=\"" + activeView + "\">" + lv +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"><param name=\"View Scale\" bip=\"VIEW_SCALE\" type=\"Integer\" value=\"100\"/></element>" +
                "<element id=\"4\" class=\"ViewFamilyType\" name=\"3D\" viewFamily=\"ThreeDimensional\"/>" +
                "<element id=\"5\" class=\"ViewFamilyType\" name=\"Elevation\" viewFamily=\"Elevation\"/>" +
                "<element id=\"6\" class=\"TextNoteType\" name=\"3.5mm\"/><element id=\"7\" class=\"ViewSheet\" name=\"A101\"/>" + elements + "</model>");
            return path;
        }

        /// <summary>
        /// Walls get the walls category and every other class the lines category. Classes starting
        /// with Detail are owned by plan 3, so Line(21, "DetailLine", …) is a detail line in that
        /// view, while a ModelLine has no owner view.
        /// </summary>
        static string Line(int id, string cls, double x0, double y0, double z0, double x1, double y1, double z1, string more = "") =>
            "<element id=\"" + id + "\" class=\"" + cls + "\" category=\"" + (cls == "Wall" ? "OST_Walls" : "OST_Lines") + "\"" +
            (cls.StartsWith("Detail") ? " view=\"3\"" : "") + "><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 + "\" z0=\"" + z0 +
            "\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"" + z1 + "\"/>" + more + "</element>";

        static string Param(string name, string value) => "<param name=\"" + name + "\" type=\"String\" value=\"" + value + "\"/>";

        static Host Start(string model, params int[] picks)
        {
            // Clearing first stops ids left by an earlier test from answering this run's selection
            // prompts. EnqueueDone is queued only when there is at least one pick.
            PickQueue.Clear();
            foreach (int id in picks) PickQueue.Enqueue(new ElementId(id));
            if (picks.Length > 0) PickQueue.EnqueueDone();
            return AddIns.Start(model);
        }

        static List<T> All<T>(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        [Fact]
        public void BoostLineDrawsARectangleRoundTheModelLineAndDeletesRepeatedTaggedCurves()
        {
            // Curves 21 and 22 share both geometry and this tag, so one is a repeat. Curve 23 has
            // the same geometry but another tag and must survive.
            string tag = Param("LineInfo", "3-5,0");
            var host = Start(Model(Line(20, "ModelLine", 0, 0, 0, 10, 0, 0) + Line(21, "DetailLine", 1, 1, 0, 2, 1, 0, tag) +
                                   Line(22, "DetailLine", 1, 1, 0, 2, 1, 0, tag) + Line(23, "DetailLine", 1, 1, 0, 2, 1, 0, Param("LineInfo", "3-9,9"))), 20);
            Assert.Equal(Result.Succeeded, host.Run("CommandBoostLine"));
            var doc = host.Document();
            var rect = All<ModelLine>(doc).Where(l => l.Id.IntegerValue != 20).Select(l => l.GeometryCurve).ToList();
            Assert.Equal(4, rect.Count);
            // Half width of the rectangle: 1.5 mm scaled by the plan's View Scale of 100 and
            // turned into feet, 100 × 1.5 / 304.8 ≈ 0.492 ft, on each side of the line from
            // (0,0,0) to (10,0,0).
            double h = 100 * 1.5 / 304.8;
            // Each corner must be an end of exactly two of the four edges, which holds only for a
            // closed rectangle.
            foreach (var corner in new[] { new XYZ(0, -h, 0), new XYZ(10, -h, 0), new XYZ(10, h, 0), new XYZ(0, h, 0) })
                Assert.Equal(2, rect.Count(c => c.GetEndPoint(0).IsAlmostEqualTo(corner) || c.GetEndPoint(1).IsAlmostEqualTo(corner)));
            // Of the repeated pair, 22 is deleted and 21 is kept, along with 23, whose tag
            // differs.
            Assert.Equal(new[] { 21, 23 }, All<DetailCurve>(doc).Select(c => c.Id.IntegerValue));

            // Without curves tagged for this line nothing is kept.
            host = Start(Model(Line(20, "ModelLine", 0, 0, 0, 10, 0, 0)), 20);
            Assert.Equal(Result.Cancelled, host.Run("CommandBoostLine"));
            Assert.Single(All<ModelLine>(host.Document()));

            // A picked wall is no model line: the command cancels and draws nothing.
            host = Start(Model(Line(10, "Wall", 0, 0, 0, 10, 0, 0)), 10);
            Assert.Equal(Result.Cancelled, host.Run("CommandBoostLine"));
            Assert.Empty(All<ModelLine>(host.Document()));
        }

        [Fact]
        public void BoostLineFromModelLineDoublesNearShortCurvesAndKeepsTheirInfo()
        {
            var host = Start(Model(Line(20, "ModelLine", 0, 0, 0, 10, 0, 0) +
                                   Line(21, "DetailLine", 2, 0.001, 0, 2.05, 0.001, 0, Param("Comments", "a")) +
                                   Line(22, "DetailLine", 2, 0.001, 0, 2.05, 0.001, 0) +
                                   Line(23, "DetailLine", 2, 20, 0, 2.05, 20, 0) + Line(24, "DetailLine", 5, 0, 0, 6, 0, 0)), 20);
            Assert.Equal(Result.Succeeded, host.Run("CommandBoostLineFromModelLine"));
            var doc = host.Document();
            var curves = All<DetailCurve>(doc);
            Assert.DoesNotContain(curves, c => c.Id.IntegerValue == 22);
            // The offset here has no view-scale factor: 1.5 mm in feet, about 0.00492 ft.
            double h = 1.5 / 304.8;
            // New curves get ids above the model's last id, 24, so this picks out the copies and
            // sorts them by the Y of their start points.
            var copies = curves.Where(c => c.Id.IntegerValue > 24).Select(c => c.GeometryCurve.GetEndPoint(0).Y).OrderBy(y => y).ToList();
            Assert.Equal(4, copies.Count);
            // The lowest and highest copies sit h below and above the short curves' Y of 0.001,
            // compared to 9 decimals.
            Assert.Equal(0.001 - h, copies[0], 9);
            Assert.Equal(0.001 + h, copies[3], 9);
            var schema = Schema.Lookup(CommandBoostLineFromModelLine.GUID);
            // The Comments value of curve 21 is stored in the LzBoostLineInfo field of the
            // command's extensible-storage schema on that same element.
            Assert.Equal("a", doc.GetElement(new ElementId(21)).GetEntity(schema).Get<string>("LzBoostLineInfo"));
        }

        [Fact]
        public void DeleteBoostLineLooksForTheUsersDetailLinesElseSaysSo()
        {
            // A detail line whose Name parameter is 用户详图线 lets the command succeed with no
            // message. The empty model below also returns Succeeded, but shows exactly one
            // message.
            var host = Start(Model(Line(21, "DetailLine", 0, 0, 0, 1, 0, 0, Param("Name", "用户详图线"))));
            using (var person = new Person())
            {
                Assert.Equal(Result.Succeeded, host.Run("CommandDeleteBoostLine"));
                Assert.Empty(person.Messages);
                host = Start(Model(""));
                Assert.Equal(Result.Succeeded, host.Run("CommandDeleteBoostLine"));
                Assert.Contains("该命令不适合本版本！", person.Messages.Single());
            }
        }

        [Fact]
        public void ExportImageWritesTheViewIntoTheModelsFolderAndRecordsThePath()
        {
            string model = Model(Line(10, "Wall", 0, 0, 0, 20, 0, 0));
            // Splices the shared ImageName parameter, empty and carrying ImageNameGuid, into the
            // plan view's element ahead of its View Scale parameter, so the active view has it.
            File.WriteAllText(model, File.ReadAllText(model).Replace("<param name=\"View Scale\"",
                "<param name=\"ImageName\" type=\"String\" value=\"\" guid=\"" + ImageNameGuid + "\"/><param name=\"View Scale\""));
            var host = Start(model);
            using (new Person())
                Assert.Equal(Result.Succeeded, host.Run("CommandExportImage"));
            string path = host.Document().ActiveView.get_Parameter(new Guid(ImageNameGuid)).AsString();
            // The image goes into a folder named after the model's title, next to the model file,
            // and takes the view's name. The recorded path joins the file name with a backslash,
            // which is replaced by a slash before the file is opened.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(model), "House") + "\\Level 1.jpg", path);
            using (var image = System.Drawing.Image.FromFile(path.Replace('\\', '/')))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);

            // A view without the image-name parameter fails with the message, and the image is already written.
            model = Model("");
            host = Start(model);
            string message;
            // Without the parameter the run fails with a message, yet Level 1.jpg has already been
            // written. The next assert checks this using a slash separator.
            Assert.Equal(Result.Failed, host.Run("CommandExportImage", out message));
            Assert.NotEmpty(message);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(model), "House") + "/Level 1.jpg"));
        }

        [Fact]
        public void BatchExportMakesBothThreeDViewsThenExportsThemOrNothing()
        {
            var host = Start(Model("<element id=\"30\" class=\"View3D\" name=\"彩图三维\"/>"));
            // The manager is used here outside a command run, so LApp.UIApp is set to this host's
            // application first.
            LApp.UIApp = host.UIApplication;
            var manager = new ExportViewToImageManager();
            Assert.Equal(new[] { "彩图三维" }, manager.GetColorModel().Select(v => v.Name));
            // AddViewsToExportImage gives null for this model, which holds only the colour 3D
            // view.
            Assert.Null(manager.AddViewsToExportImage(host.Document()));

            // The form's Load renames the first {3D} view to the colour view and makes the plain one.
            host = Start(Model("<element id=\"30\" class=\"View3D\" name=\"{3D}\"/>"));
            // Path prefix for the export. Each file is named prefix + " - ThreeD - " + view name +
            // ".jpg".
            string file = Path.Combine(Path.GetTempPath(), "c5-" + Guid.NewGuid(), "img");
            using (new Person(f =>
            {
                if (!(f is BatchExportImageForm)) return false;
                // The manager and the export button are private fields of the form, found by
                // reflection: the manager by its field type and the button by the name btnExport.
                // Renaming either breaks this test.
                var fields = typeof(BatchExportImageForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                ((ExportViewToImageManager)fields.First(x => x.FieldType == typeof(ExportViewToImageManager)).GetValue(f)).LblFile = file;
                ((Button)fields.First(x => x.Name == "btnExport").GetValue(f)).PerformClick();
                f.Close();
                return true;
            }))
                Assert.Equal(Result.Succeeded, host.Run("CommandBatchExportImage"));
            Assert.True(File.Exists(file + " - ThreeD - 彩图三维.jpg"));
            Assert.True(File.Exists(file + " - ThreeD - noColor3D.jpg"));
        }

        [Fact]
        public void BatchPrintSendsTheCheckedViews()
        {
            var host = Start(Model(""));
            using (new Person(f =>
            {
                var print = f as Frm_BatchPrint;
                if (print == null) return false;
                // Checks only the first ViewSheet in the list, sheet A101 (id 7), so it is the one
                // view expected among the printed views.
                print._lstViews.SetItemChecked(print._lstViews.Items.Cast<View>().ToList().FindIndex(v => v is ViewSheet), true);
                print._btnPrint.PerformClick();
                return true;
            }))
                Assert.Equal(Result.Succeeded, host.Run("CommandBatchPrint"));
            Assert.Equal(new[] { "A101" }, host.Document().PrintedViews.Select(v => v.Name));
        }

        [Fact]
        public void ExportScheduleWritesTheSchedulesToTheWorkbook()
        {
            string file = Path.GetTempPath() + "TempSchedule.xlsx";
            string walls = Line(10, "Wall", 0, 0, 0, 1, 0, 0, "<param name=\"Mark\" bip=\"ALL_MODEL_MARK\" type=\"String\" value=\"W-1\"/>");
            // A wall schedule with Mark and Comments fields: Mark becomes the header of column 0,
            // and the wall's W-1 becomes the first data row.
            string schedule = "<element id=\"40\" class=\"ViewSchedule\" name=\"Walls\"><schedule category=\"OST_Walls\" fields=\"Mark;Comments\"/></element>";
            // The command writes to this fixed temp path. Deleting the file first stops a workbook
            // from an earlier run from passing the checks.
            File.Delete(file);
            Assert.Equal(Result.Succeeded, Start(Model(walls + schedule)).Run("CommandExportSchedule"));
            using (var stream = File.OpenRead(file))
            {
                var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal("Walls", sheet.SheetName);
                Assert.Equal("Mark", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("W-1", sheet.GetRow(1).GetCell(0).StringCellValue);
            }

            // Several schedules go to one sheet each; the family-and-type list stays out.
            string more = "<element id=\"41\" class=\"ViewSchedule\" name=\"Marks\"><schedule category=\"OST_Walls\" fields=\"Mark\"/></element>" +
                          "<element id=\"42\" class=\"ViewSchedule\" name=\"&lt;族与类型&gt;\"><schedule category=\"OST_Walls\" fields=\"Mark\"/></element>";
            // Schedule 42 is named <族与类型> (escaped in the XML) and gets no sheet, while Walls and
            // Marks get one sheet each, in that order.
            Assert.Equal(Result.Succeeded, Start(Model(walls + schedule + more)).Run("CommandExportSchedule"));
            using (var stream = File.OpenRead(file))
            {
                var book = new XSSFWorkbook(stream);
                Assert.Equal(new[] { "Walls", "Marks" }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetName(i)));
            }
        }

        /// <summary>
        /// A Wall element in the generic-model category, located at the point (id, 0, z), so each
        /// element has its own X and stands at height z.
        /// </summary>
        static string Column(int id, double z) =>
            "<element id=\"" + id + "\" class=\"Wall\" category=\"OST_GenericModel\"><point x=\"" + id + "\" y=\"0\" z=\"" + z + "\"/></element>";

        [Fact]
        public void SetColorByLevelColoursEachStoreyInTheTransparent3DView()
        {
            // Levels at 0, 4, 8, 20 and 30 (ids 100–104, Level 1 to Level 5), and elements at
            // heights 1, 4, 9, 21 and 40, all picked.
            var host = Start(Model(Column(11, 1) + Column(12, 4) + Column(13, 9) + Column(14, 21) + Column(15, 40), "3", 0, 4, 8, 20, 30), 11, 12, 13, 14, 15);
            FrmSetColorByLevel shown = null;
            List<string> messages;
            using (var person = new Person(f =>
            {
                if (!(f is FrmSetColorByLevel)) return false;
                shown = (FrmSetColorByLevel)f;
                shown.btnOK.PerformClick();
                return true;
            }))
            {
                Assert.Equal(Result.Succeeded, host.Run("CommandSetColorByLevel"));
                messages = person.Messages;
            }
            // Each element is listed with its storey's bottom (one standing on a level, with that level's); one above the top level counts in the top storey.
            Assert.Equal(new[] { 0, 4, 8, 20, 30 }, shown._lbsrcCmpts.Items.Cast<CommandSetColorByLevel.ComponentData>().Select(c => c.Level));
            // The current-storey box shows the top level, Level 5, at elevation 30.
            Assert.Equal("Level 5", shown._cmbCurStoreyBottm.Text);
            var doc = host.Document();
            var view = All<View3D>(doc).Single(v => v.Name == "lz设色用");
            // Fill colours run cyan, blue, magenta and red by storey, and the two top storeys
            // (bottoms 20 and 30) both get red.
            var colours = new[] { 11, 12, 13, 14, 15 }.Select(id => view.GetElementOverrides(new ElementId(id)).ProjectionFillColor)
                .Select(c => c.Red + "," + c.Green + "," + c.Blue);
            Assert.Equal(new[] { "0,255,255", "0,0,255", "255,0,255", "255,0,0", "255,0,0" }, colours);
            Assert.Equal(60, view.GetElementOverrides(new ElementId(100)).Transparency);
            // The elevation is made in the plan view the command started in, and is then the active view.
            Assert.Equal(ViewType.Elevation, doc.ActiveView.ViewType);
            Assert.Single(messages);

            // A picked floor stands on no point or curve: it is left out, and the column is still listed.
            host = Start(Model(Column(11, 1) + "<element id=\"16\" class=\"Floor\" category=\"OST_Floors\"/>", "3", 0, 4), 11, 16);
            using (new Person(f => { var form = f as FrmSetColorByLevel; if (form == null) return false; shown = form; form.btnOK.PerformClick(); return true; }))
                Assert.Equal(Result.Succeeded, host.Run("CommandSetColorByLevel"));
            // Only id 11 is listed, and the command still succeeds with the floor among the picks.
            Assert.Equal(new[] { 11 }, shown._lbsrcCmpts.Items.Cast<CommandSetColorByLevel.ComponentData>().Select(c => c.ID));

            // Storeys 12 apart, no multiple of five: the top storey still takes the top band's colour.
            host = Start(Model(Column(11, 1) + Column(12, 13), "3", 0, 12), 11, 12);
            using (new Person(f => { var form = f as FrmSetColorByLevel; if (form == null) return false; form.btnOK.PerformClick(); return true; }))
                Assert.Equal(Result.Succeeded, host.Run("CommandSetColorByLevel"));
            // With levels 0 and 12, the element at 13 falls in the top storey (bottom 12) and gets
            // the same red as the top storeys above.
            var top = All<View3D>(host.Document()).Single(v => v.Name == "lz设色用").GetElementOverrides(new ElementId(12)).ProjectionFillColor;
            Assert.Equal("255,0,0", top.Red + "," + top.Green + "," + top.Blue);
        }

        [Fact]
        public void DrawTableLabelsTheSheetFromTheToleranceTable()
        {
            // Active view 7 is the sheet A101, which this command needs.
            var host = Start(Model("", "7"));
            // Holds the distance the form shows when it opens. After two runs it is the 12 set in
            // the first run, so the form keeps that value between runs.
            double carried = 0;
            for (int run = 0; run < 2; run++)
            {
                using (new Person(f =>
                {
                    var form = f as ToleranceForm;
                    if (form == null) return false;
                    carried = (double)form._numMoveHandBarDis.Value;
                    form._grid.Rows.Add("A", "0.5%");
                    form._grid.Rows.Add("B", "1%");
                    form._numMoveHandBarDis.Value = 12;
                    form._btnOK.PerformClick();
                    return true;
                }))
                    Assert.Equal(Result.Succeeded, host.Run("CommandDrawTable"));
            }
            Assert.Equal(12, carried);
            var notes = All<TextNote>(host.Document());
            // Each run places three notes on the sheet, a title plus one per row, so two runs give
            // six.
            Assert.Equal(6, notes.Count);
            Assert.All(notes, n => Assert.Equal(7, n.OwnerViewId.IntegerValue));
            // A row's code and tolerance are joined by four spaces.
            Assert.Equal(new[] { "坡度公差表", "A    0.5%", "B    1%" }, notes.Take(3).Select(n => n.Text));
            // The second run's title lands on the first run's, so the table is placed at the same
            // point each time.
            Assert.True(notes[3].Coord.IsAlmostEqualTo(notes[0].Coord));
            // No file named ToleranceForm.CsvName is left in the temp folder after the runs.
            Assert.False(File.Exists(Path.GetTempPath() + ToleranceForm.CsvName));

            // Not on a sheet: the command says so and fails.
            host = Start(Model(""));
            using (var person = new Person())
            {
                // Model("") keeps plan 3 active, so the command fails and its single message
                // mentions 图纸 (sheet).
                Assert.Equal(Result.Failed, host.Run("CommandDrawTable"));
                Assert.Contains("图纸", person.Messages.Single());
            }
        }

        [Fact]
        public void ToleranceCsvSkipsTheHeaderAndBlankCodesAndTheLastCodeWins()
        {
            string csv = Path.GetTempFileName();
            // Rows are a header, A with 1%, one with no code, B with no tolerance field, and A
            // again with 3%. Only A remains, with the later 3% replacing 1%, and B gives no entry
            // either.
            File.WriteAllText(csv, "编号,公差\r\nA,1%\r\n,2%\r\nB\r\nA,3%\r\n");
            var table = BevilSectionFamilyControl.ReadTolerance(csv);
            Assert.Equal(new[] { "A=3%" }, table.Select(p => p.Key + "=" + p.Value));
        }
    }
}
