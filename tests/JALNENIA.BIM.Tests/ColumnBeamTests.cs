using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitToolBox;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Structural columns at points and grid crossings, beams by two points, by zone and from model lines, columns split by levels.</summary>
    public class ColumnBeamTests
    {
        const double Mm = 1 / 304.8;

        /// <summary>Levels 10 (0), 11 (10 ft) and the given ones, the plan of level 10 (active), a column type (31), a beam type (33)
        /// whose family has a placed beam (34) with the 反外伸梁宽 parameter, grids 1 (x 0), 2 (x 20), A (y 0), B (y 20) and model line 50
        /// from (0,0) to (20,0).</summary>
        static string Model(string elements = "")
        {
            string Grid(int id, string name, double x0, double y0, double x1, double y1) =>
                "<element id=\"" + id + "\" class=\"Grid\" name=\"" + name + "\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 +
                "\" z0=\"0\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"0\"/></element>";
            string path = Path.Combine(Path.GetTempPath(), "t7-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<model title=\"T7\" activeView=\"20\">" +
                "<element id=\"10\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"11\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"20\" class=\"ViewPlan\" name=\"Level 1\" level=\"10\"/>" +
                "<element id=\"30\" class=\"Family\" name=\"Column\" category=\"OST_StructuralColumns\"/>" +
                "<element id=\"31\" class=\"FamilySymbol\" name=\"400x400\" category=\"OST_StructuralColumns\" familyId=\"30\"/>" +
                "<element id=\"32\" class=\"Family\" name=\"Beam\" category=\"OST_StructuralFraming\"/>" +
                "<element id=\"33\" class=\"FamilySymbol\" name=\"250x500\" category=\"OST_StructuralFraming\" familyId=\"32\"/>" +
                "<element id=\"34\" class=\"FamilyInstance\" category=\"OST_StructuralFraming\" type=\"33\" level=\"10\">" +
                "<curve kind=\"line\" x0=\"50\" y0=\"50\" z0=\"0\" x1=\"60\" y1=\"50\" z1=\"0\"/><param name=\"反外伸梁宽\" type=\"Double\" value=\"0\"/></element>" +
                Grid(40, "1", 0, -5, 0, 25) + Grid(41, "2", 20, -5, 20, 25) + Grid(42, "A", -5, 0, 25, 0) + Grid(43, "B", -5, 20, 25, 20) +
                "<element id=\"50\" class=\"ModelCurve\" name=\"line\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"20\" y1=\"0\" z1=\"0\"/></element>" +
                elements + "</model>");
            return path;
        }

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        static List<FamilyInstance> New(Document doc, BuiltInCategory category) =>
            new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.Id.IntegerValue > 50 && f.Category.Id.IntegerValue == (int)category).ToList();

        static XYZ Start(FamilyInstance beam) => ((LocationCurve)beam.Location).Curve.GetEndPoint(0);

        static void Picks(params object[] picks)
        {
            PickQueue.Clear();
            foreach (object p in picks)
            {
                if (p is XYZ) PickQueue.Enqueue((XYZ)p);
                else if (p is int) PickQueue.Enqueue(new ElementId((int)p));
                else PickQueue.EnqueueDone();
            }
        }

        /// <summary>The beam dialog: presses the mode's button (0 two points, 1 zone), checks the levels named, then OK.</summary>
        static void AnswerBeamForm(int mode, params string[] levels)
        {
            AddIns.Answer<InsertBeamForm>(f =>
            {
                Field<ImageListButton>(f, "ilbInsertMode")[mode].PerformClick();
                var list = Field<CheckedListBox>(f, "lstLevel");
                for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, levels.Contains(((Level)list.Items[i]).Name));
                Field<Button>(f, "btnOK").PerformClick();
            });
        }

        /// <summary>The beam dialog's Z offset: the selected width (400 mm) in feet, a third of it; beams rise by half of it.</summary>
        const double Lift = 400 * Mm / 3 / 2;

        [Fact]
        public void InsertColumnsPlacesColumnsAtPickedPointsAndAtTheCrossingsOfPickedGrids()
        {
            var host = AddIns.Start(Model());
            Document doc = host.Document();
            Assert.Equal(Result.Succeeded, host.Run("CommandInsertColumns"));
            var form = Application.OpenForms.OfType<InsertColumnsForm>().Single(f => f.Visible);
            try
            {
                // The preselection leaves no bottom level (top index 0 moves it off); the user picks Level 1, and the top follows to Level 2.
                Assert.Null(form.BottomLevel);
                Field<ComboBox>(form, "cmbBottomLevel").SelectedIndex = 0;
                Assert.Equal("Level 2", form.TopColLevel.Name);
                Assert.Equal("400x400", form.ColumnSymbol.Name);

                // A bottom offset that is no number is flagged; corrected to 609.6 mm (2 ft), as the box takes it when left, the flag goes.
                var errors = Field<ErrorProvider>(form, "errorProviderTip");
                foreach (string text in new[] { "x", "609.6" })
                {
                    Field<TextBox>(form, "tbBottomOffset").Text = text;
                    form.GetType().GetMethod("tbBottomOffset_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.Equal(text == "x", errors.GetError(Field<TextBox>(form, "tbBottomOffset")) != "");
                    Assert.Equal(text == "x", form.ConValidator.HasError);
                }
                Picks(new XYZ(2, 3, 0), new XYZ(8, 9, 0));
                Field<Button>(form, "btnInsert").PerformClick();
                var columns = New(doc, BuiltInCategory.OST_StructuralColumns);
                Assert.Equal(new[] { "2,3,2", "8,9,2" }, columns.Select(c => P(((LocationPoint)c.Location).Point, 2)));
                foreach (var c in columns)
                {
                    Assert.Equal(StructuralType.Column, c.StructuralType);
                    Assert.Equal(10, c.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM).AsElementId().IntegerValue);
                    Assert.Equal(11, c.get_Parameter(BuiltInParameter.INSTANCE_HEAD_LEVEL_PARAM).AsElementId().IntegerValue);
                    Assert.Equal(2, Math.Round(c.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM).AsDouble(), 6));
                    Assert.Equal(-10, c.get_Parameter(BuiltInParameter.INSTANCE_HEAD_OFFSET_PARAM).AsDouble(), 6);
                }

                // Zone mode: the picked grids 1, 2 and A cross at (0,0) and (20,0); 1 and 2 are parallel.
                Field<ImageListButton>(form, "ilbInsertMode")[1].PerformClick();
                Assert.True(form.IntersectGrid);
                Picks(40, 41, 42, "done");
                Field<Button>(form, "btnInsert").PerformClick();
                Assert.Equal(new[] { "0,0,2", "20,0,2" },
                    New(doc, BuiltInCategory.OST_StructuralColumns).Skip(2).Select(c => P(((LocationPoint)c.Location).Point, 2)).OrderBy(s => s));

                // No point picked (Esc at once): nothing more is made.
                Field<ImageListButton>(form, "ilbInsertMode")[0].PerformClick();
                Picks();
                Field<Button>(form, "btnInsert").PerformClick();
                Assert.Equal(4, New(doc, BuiltInCategory.OST_StructuralColumns).Count);

                // An angle of 270° turns the column about its vertical axis: it is made where picked (its location is a point).
                Field<ComboBox>(form, "cmbRotateAngle").Text = "270";
                Picks(new XYZ(4, 5, 0));
                Field<Button>(form, "btnInsert").PerformClick();
                Assert.Equal("4,5,2", P(((LocationPoint)New(doc, BuiltInCategory.OST_StructuralColumns).Skip(4).Single().Location).Point, 2));
            }
            finally { form.Close(); }
        }

        /// <summary>The point's coordinates, rounded (columns snap to Revit's short curve tolerance, 0.0026 ft).</summary>
        static string P(XYZ p, int digits = 6) => Math.Round(p.X, digits) + "," + Math.Round(p.Y, digits) + "," + Math.Round(p.Z, digits);

        [Fact]
        public void InsertBeamsByTwoPointsOnEachCheckedLevelRaisedByHalfTheOffsetWithTheOutboardWidth()
        {
            var host = AddIns.Start(Model());
            Document doc = host.Document();
            Picks(new XYZ(0, 0, 0), new XYZ(20, 0, 0));
            AnswerBeamForm(0, "Level 1", "Level 2");
            Assert.Equal(Result.Succeeded, host.Run("CommandInsertBeams"));
            var beams = New(doc, BuiltInCategory.OST_StructuralFraming);
            Assert.Equal(2, beams.Count);
            Assert.Equal(new[] { Math.Round(Lift, 6), Math.Round(10 + Lift, 6) }, beams.Select(b => Math.Round(Start(b).Z, 6)).OrderBy(z => z).ToArray());
            Assert.All(beams, b => Assert.Equal(StructuralType.Beam, b.StructuralType));
            Assert.All(beams, b => Assert.Equal(400 * Mm / 3, b.LookupParameter("反外伸梁宽").AsDouble(), 6));
            Assert.Equal(20, ((LocationCurve)beams[0].Location).Curve.Length, 6);

            // Two curves in one call: the second beam is raised as the first, onto Level 2.
            new LzBeam(doc, host.UIApplication.ActiveUIDocument).CreatBeamFamilyInstance(doc, (FamilySymbol)doc.GetElement(new ElementId(33)),
                new List<Curve> { Line.CreateBound(new XYZ(0, 5, 0), new XYZ(20, 5, 0)), Line.CreateBound(new XYZ(20, 5, 0), new XYZ(20, 15, 0)) },
                (Level)doc.GetElement(new ElementId(11)), 400, 400 * Mm / 3);
            Assert.Equal(new[] { Math.Round(10 + Lift, 6), Math.Round(10 + Lift, 6) }, New(doc, BuiltInCategory.OST_StructuralFraming).Skip(2).Select(b => Math.Round(Start(b).Z, 6)));
        }

        [Fact]
        public void InsertBeamsByZoneSpansTheGridsBetweenTheirCrossingsInTheBox()
        {
            var host = AddIns.Start(Model());
            Document doc = host.Document();
            // The box holds the four crossings of grids 1, 2, A and B: one span on each grid, the square's sides.
            Picks(new XYZ(-1, -1, 0), new XYZ(21, 21, 0));
            AnswerBeamForm(1, "Level 1");
            Assert.Equal(Result.Succeeded, host.Run("CommandInsertBeams"));
            var beams = New(doc, BuiltInCategory.OST_StructuralFraming);
            Assert.Equal(4, beams.Count);
            Assert.All(beams, b => Assert.Equal(20, ((LocationCurve)b.Location).Curve.Length, 6));

            // A box holding only the crossing (0,0) gives no span; Cancel makes nothing.
            Picks(new XYZ(-1, -1, 0), new XYZ(1, 1, 0));
            AnswerBeamForm(1, "Level 1");
            Assert.Equal(Result.Cancelled, host.Run("CommandInsertBeams"));
            AddIns.Answer<InsertBeamForm>(f => Field<Button>(f, "btnCabcel").PerformClick());
            Assert.Equal(Result.Cancelled, host.Run("CommandInsertBeams"));
            Assert.Equal(4, New(doc, BuiltInCategory.OST_StructuralFraming).Count);
        }

        [Fact]
        public void InsertBeamsNeedsABeamType()
        {
            var host = AddIns.Start();
            string message;
            Assert.Equal(Result.Failed, host.Run("CommandInsertBeams", out message));
            Assert.Equal("项目中没有梁类型，请先载入梁族", message);
        }

        [Fact]
        public void LineToBeamMakesABeamAlongThePickedModelLineAndEndsOnEsc()
        {
            var host = AddIns.Start(Model());
            Document doc = host.Document();
            Picks(50);
            AnswerBeamForm(0, "Level 2");
            Assert.Equal(Result.Succeeded, host.Run("CommandLineToBeam"));
            var beam = New(doc, BuiltInCategory.OST_StructuralFraming).Single();
            Assert.Equal("0,0," + Math.Round(10 + Lift, 6), P(Start(beam)));
            Assert.Equal(11, beam.LevelId.IntegerValue);

            // A grid is no model line: asked again; then Esc ends the command without a beam.
            Picks(40);
            Assert.Equal(Result.Succeeded, host.Run("CommandLineToBeam"));
            Assert.Single(New(doc, BuiltInCategory.OST_StructuralFraming));
        }

        [Fact]
        public void SplitColumnCutsTheColumnAtTheCheckedLevelsBetweenItsBaseAndTop()
        {
            var host = AddIns.Start(Model(
                "<element id=\"12\" class=\"Level\" name=\"Level 3\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"20\"/></element>" +
                "<element id=\"13\" class=\"Level\" name=\"Level 4\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"30\"/></element>"));
            Document doc = host.Document();
            FamilyInstance column, raised;
            using (var t = new Transaction(doc, "column"))
            {
                t.Start();
                column = doc.Create.NewFamilyInstance(new XYZ(5, 5, 0), (FamilySymbol)doc.GetElement(new ElementId(31)), (Level)doc.GetElement(new ElementId(10)), StructuralType.Column);
                column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(new ElementId(13));
                // A second column placed 500 mm above Level 1, which is its base offset (in feet), also up to Level 4.
                raised = doc.Create.NewFamilyInstance(new XYZ(15, 5, 500 / 304.8), (FamilySymbol)doc.GetElement(new ElementId(31)), (Level)doc.GetElement(new ElementId(10)), StructuralType.Column);
                raised.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(new ElementId(13));
                t.Commit();
            }
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().ToList();
            // Tool forms take Revit's main window from the session, as when a command opens them.
            RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            using (var form = new SplitColumnFrm(levels))
            {
                // No level checked: asked whether to go on, Cancel splits nothing.
                foreach (ListViewItem item in Field<ListView>(form, "lsvLevel").Items) item.Checked = false;
                using (new Person(f =>
                {
                    f.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                    return true;
                }))
                {
                    var cancelled = new LZSplitColumn(host.UIApplication.ActiveUIDocument, form);
                    Assert.False(cancelled.SplitColumnByFloor(new List<FamilyInstance> { column }));
                    Assert.Equal("LZSplitColumn-cancel", cancelled.ErrorMessage);
                }
                // Level 2 and 3 checked (Level 4 not): three pieces of each column, from its base (Level 1) up to its top (Level 4).
                foreach (ListViewItem item in Field<ListView>(form, "lsvLevel").Items) item.Checked = item.Text == "Level 2" || item.Text == "Level 3";
                var split = new LZSplitColumn(host.UIApplication.ActiveUIDocument, form);
                Assert.True(split.SplitColumnByFloor(new List<FamilyInstance> { column, raised }), split.ErrorMessage);
            }

            var pieces = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.StructuralType == StructuralType.Column)
                .Select(c => c.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM).AsElementId().IntegerValue + "-" +
                             c.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId().IntegerValue).OrderBy(s => s);
            Assert.Equal(new[] { "10-11", "10-11", "11-12", "11-12", "12-13", "12-13" }, pieces);

            // No column given: nothing to split.
            Assert.False(new LZSplitColumn(host.UIApplication.ActiveUIDocument, null).SplitColumnByFloor(new List<FamilyInstance>()));
        }
    }
}
