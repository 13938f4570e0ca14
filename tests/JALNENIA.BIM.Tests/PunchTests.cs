using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Openings and sleeves for pipes crossing walls and floors (seriatim and smart punch).</summary>
    public class PunchTests
    {
        const double Mm = 1 / 304.8;

        /// <summary>Level 1 at 0 with its plan (3, or the section 4 when active), Level 2 at 10 ft; a 200 mm wall (11) along
        /// X from 0 to 20 ft, 10 ft high; a 0.5 ft floor (13) on Level 2 over x -1..21, y -1..11; pipe 20 runs along Y at
        /// x 5, z 3 through the wall, pipe 21 runs up at (15, 5) through the floor; both 100 mm, with the project
        /// parameter 套管填充系统 = 1; and the given elements.</summary>
        static string Model(string elements = "", string activeView = "3")
        {
            string Pipe(int id, string curve) =>
                "<element id=\"" + id + "\" class=\"Pipe\" category=\"OST_PipeCurves\" level=\"100\" type=\"14\"><curve kind=\"line\" " + curve + "/>" +
                "<param name=\"Diameter\" bip=\"RBS_PIPE_DIAMETER_PARAM\" type=\"Double\" value=\"" + 100 * Mm + "\"/>" +
                "<param name=\"System Type\" bip=\"RBS_PIPING_SYSTEM_TYPE_PARAM\" type=\"ElementId\" value=\"15\"/></element>";
            string Edge(double x0, double y0, double x1, double y1) =>
                "<curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 + "\" z0=\"10\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"10\"/>";
            string dir = Path.Combine(Path.GetTempPath(), "c6-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Punch.xml");
            File.WriteAllText(path, "<model title=\"Punch\" activeView=\"" + activeView + "\">" +
                "<binding name=\"套管填充系统\" type=\"Integer\" value=\"1\" categories=\"OST_PipeCurves\"/>" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/><element id=\"4\" class=\"ViewSection\" name=\"Section 1\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"Generic - 200mm\"><param name=\"Width\" bip=\"WALL_ATTR_WIDTH_PARAM\" type=\"Double\" value=\"" + 200 * Mm + "\"/></element>" +
                "<element id=\"11\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"10\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"20\" y1=\"0\" z1=\"0\"/>" +
                "<param name=\"Unconnected Height\" bip=\"WALL_USER_HEIGHT_PARAM\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"12\" class=\"FloorType\" name=\"Generic\"/>" +
                "<element id=\"13\" class=\"Floor\" category=\"OST_Floors\" level=\"101\" type=\"12\">" + Edge(-1, -1, 21, -1) + Edge(21, -1, 21, 11) +
                Edge(21, 11, -1, 11) + Edge(-1, 11, -1, -1) + "<param name=\"Thickness\" bip=\"FLOOR_ATTR_THICKNESS_PARAM\" type=\"Double\" value=\"0.5\"/></element>" +
                "<element id=\"14\" class=\"PipeType\" name=\"Standard\"/><element id=\"15\" class=\"PipingSystemType\" name=\"Domestic Cold Water\"/>" +
                Pipe(20, "x0=\"5\" y0=\"-5\" z0=\"3\" x1=\"5\" y1=\"5\" z1=\"3\"") + Pipe(21, "x0=\"15\" y0=\"5\" z0=\"5\" x1=\"15\" y1=\"5\" z1=\"15\"") +
                elements + "</model>");
            return path;
        }

        /// <summary>A 400 × 250 mm duct (22) along X at y 5, z 3.</summary>
        static readonly string Duct = "<element id=\"22\" class=\"Duct\" category=\"OST_DuctCurves\" level=\"100\"><curve kind=\"line\" x0=\"0\" y0=\"5\" z0=\"3\" x1=\"9\" y1=\"5\" z1=\"3\"/>" +
            "<param name=\"Width\" bip=\"RBS_CURVE_WIDTH_PARAM\" type=\"Double\" value=\"" + 400 * Mm + "\"/><param name=\"Height\" bip=\"RBS_CURVE_HEIGHT_PARAM\" type=\"Double\" value=\"" + 250 * Mm + "\"/></element>";

        static Host Start(string model, params int[] selected)
        {
            var host = AddIns.Start(model);
            host.UIApplication.ActiveUIDocument.Selection.SetElementIds(selected.Select(id => new ElementId(id)).ToList());
            return host;
        }

        static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        /// <summary>Fills the opening sizes (mm), picks the sleeve type, then presses OK.</summary>
        static void Answer(InputForm form, string size, int sleeveType = 0, bool sleeve = true)
        {
            form.cb_Type.SelectedIndex = sleeveType;
            Field<CheckBox>(form, "chkbushing").Checked = sleeve;
            foreach (var box in new[] { "txtDiameter", "txtWidth", "txtHeight" }) Field<TextBox>(form, box).Text = size;
            Field<TextBox>(form, "txtOffset").Text = "0";
            Field<Button>(form, "btnOK").PerformClick();
        }

        static Pipe[] Sleeves(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(Pipe)).Cast<Pipe>().Where(p => p.Id.IntegerValue > 21).ToArray();

        [Fact]
        public void SeriatimPunchOpensTheWallAndTheFloorWhereTheSelectedPipesCrossAndSleevesThem()
        {
            var host = Start(Model(), 20, 21, 11);
            AddIns.Answer<InputForm>(f => Answer(f, "200", 1));
            Assert.Equal(Result.Succeeded, host.Run("CommandSeriatimPunch"));
            var doc = host.Document();
            var openings = new FilteredElementCollector(doc).OfClass(typeof(Opening)).Cast<Opening>().ToList();
            Assert.Equal(2, openings.Count);

            // The wall opening is the square round the crossing (5, 0, 3), 200 mm wide and high.
            var wall = openings.Single(o => o.Host.Id.IntegerValue == 11);
            Assert.True(wall.BoundaryRect[0].IsAlmostEqualTo(new XYZ(5 - 100 * Mm, 0, 3 - 100 * Mm)));
            Assert.True(wall.BoundaryRect[1].IsAlmostEqualTo(new XYZ(5 + 100 * Mm, 0, 3 + 100 * Mm)));
            // The floor opening is a 200 mm circle round the pipe in the floor's middle.
            var floor = openings.Single(o => o.Host.Id.IntegerValue == 13);
            var arcs = floor.BoundaryCurves.Cast<Arc>().ToList();
            Assert.Equal(2, arcs.Count);
            Assert.All(arcs, a => Assert.Equal(100 * Mm, a.Radius, 9));
            Assert.True(arcs[0].Center.IsAlmostEqualTo(new XYZ(15, 5, 9.75)));

            // Each sleeve is a pipe of the opening's diameter through the host's thickness, out of the fill system.
            var sleeves = Sleeves(doc);
            Assert.Equal(2, sleeves.Length);
            Assert.All(sleeves, s => Assert.Equal(200 * Mm, s.Diameter, 9));
            Assert.All(sleeves, s => Assert.Equal(0, s.LookupParameter("套管填充系统").AsInteger()));
            var ends = sleeves.Select(s => ((LocationCurve)s.Location).Curve).ToList();
            Assert.Contains(ends, c => c.GetEndPoint(0).IsAlmostEqualTo(new XYZ(5, -100 * Mm, 3)) && c.GetEndPoint(1).IsAlmostEqualTo(new XYZ(5, 100 * Mm, 3)));
            Assert.Contains(ends, c => c.GetEndPoint(0).IsAlmostEqualTo(new XYZ(15, 5, 9.5)) && c.GetEndPoint(1).IsAlmostEqualTo(new XYZ(15, 5, 10)));
            // The helper lines that the sleeves followed are gone.
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).ToElements());

            // Cancel makes nothing.
            host = Start(Model(), 20, 21);
            AddIns.Answer<InputForm>(f => Field<Button>(f, "btnCanCel").PerformClick());
            Assert.Equal(Result.Succeeded, host.Run("CommandSeriatimPunch"));
            Assert.Empty(new FilteredElementCollector(host.Document()).OfClass(typeof(Opening)).ToElements());

            // A round opening's sleeve needs only the diameter, the one size box enabled for it.
            host = Start(Model(), 20);
            AddIns.Answer<InputForm>(f =>
            {
                Field<CheckBox>(f, "chkbushing").Checked = true;
                Field<TextBox>(f, "txtDiameter").Text = "200";
                Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, host.Run("CommandSeriatimPunch"));
            Assert.Equal(200 * Mm, Sleeves(host.Document()).Single().Diameter, 9);
        }

        [Fact]
        public void SeriatimPunchMakesRectangularWallOpeningsAndPlacesTheBasePointAtEachWithoutSleeves()
        {
            string family = "<element id=\"30\" class=\"Family\" name=\"开洞基点\" category=\"OST_GenericModel\"/>" +
                            "<element id=\"31\" class=\"FamilySymbol\" name=\"INS-SYSTEM-BASEPOINT-开洞\" category=\"OST_GenericModel\" familyId=\"30\"/>" +
                            "<element id=\"32\" class=\"FamilyInstance\" name=\"INS-SYSTEM-BASEPOINT-开洞\" category=\"OST_GenericModel\" type=\"31\"><point x=\"0\" y=\"0\" z=\"0\"/></element>";
            var host = Start(Model(family), 20);
            AddIns.Answer<InputForm>(f =>
            {
                // Only the rectangle's sizes are typed, one with a decimal; the diameter and the hidden offset stay empty.
                Field<RadioButton>(f, "radBtnRectangle").Checked = true;
                Field<CheckBox>(f, "chkbushing").Checked = false;
                Field<TextBox>(f, "txtWidth").Text = "300";
                Field<TextBox>(f, "txtHeight").Text = "299.6";
                Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, host.Run("CommandSeriatimPunch"));
            var doc = host.Document();
            var opening = new FilteredElementCollector(doc).OfClass(typeof(Opening)).Cast<Opening>().Single();
            Assert.True(opening.BoundaryRect[1].IsAlmostEqualTo(new XYZ(5 + 150 * Mm, 0, 3 + 150 * Mm)));
            Assert.Empty(Sleeves(doc));
            var points = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Where(f => f.Id.IntegerValue != 32).ToList();
            Assert.Equal(31, points.Single().Symbol.Id.IntegerValue);
            Assert.True(((LocationPoint)points[0].Location).Point.IsAlmostEqualTo(new XYZ(5, 0, 3)));
        }

        [Fact]
        public void ChimneySleevesAreTheLoadedFamilySizedFromTheOpening()
        {
            var host = Start(Model(Duct), 20);
            AddIns.Answer<InputForm>(f => Answer(f, "240", 2));
            Assert.Equal(Result.Succeeded, host.Run("CommandSeriatimPunch"));
            var doc = host.Document();
            // The plain opening-sleeve family beside the assembly is loaded under the default name.
            var family = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Single();
            Assert.Equal("LZDefaultFam", family.Name);
            var sleeve = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            Assert.Equal(240 * Mm, sleeve.LookupParameter(PluginConstants.BoshingOutDiameterName).AsDouble(), 9);
            Assert.Equal(240 * Mm, sleeve.LookupParameter(PluginConstants.BoshingOutWidthName).AsDouble(), 9);
            // Its length is the wall's width, and it names the pipe's type of frame.
            Assert.Equal(200 * Mm, sleeve.LookupParameter(PluginConstants.BoshingHeightName).AsDouble(), 9);
            Assert.Equal(doc.GetElement(new ElementId(20)).Name, sleeve.LookupParameter("框类型").AsString());
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(ReferencePlane)).ToElements());

            // A duct's rectangular sleeve takes its outer width and height.
            using (var t = new Transaction(doc, "duct"))
            {
                t.Start();
                new LzBushing(doc) { BushingType = BushingType.ChimneyPipe, MepCurve = (MEPCurve)doc.GetElement(new ElementId(22)), OutWidth = 400 * Mm, OutHeight = 250 * Mm }.CreatBushing();
                t.Commit();
            }
            var ductSleeve = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single(f => f.Id != sleeve.Id);
            Assert.Equal(new[] { 400 * Mm, 250 * Mm }, new[] { PluginConstants.BoshingOutWidthName, PluginConstants.BoshingOutDiameterName }.Select(n => ductSleeve.LookupParameter(n).AsDouble()));
        }

        [Fact]
        public void TheSleeveTypeAndTheOpeningSizeSetTheSleevesThicknessAndOffset()
        {
            using (var form = new InputForm(new PunchBusinessLogic()))
            {
                form.AddMEPContext(new System.Collections.Generic.List<Element>());
                form.Show();
                var thickness = Field<TextBox>(form, "tbBushingThickness");
                var offset = Field<TextBox>(form, "tbOffset");
                var ok = Field<Button>(form, "btnOK");
                Assert.False(ok.Enabled);
                // A coated sleeve starts 40 mm thick, a plain one 20 mm; a chimney one 30 mm with no offset, locked.
                Assert.Equal("40", thickness.Text);
                form.cb_Type.SelectedIndex = 1;
                Assert.Equal("20", thickness.Text);
                form.cb_Type.SelectedIndex = 2;
                Assert.Equal(new[] { "30", "0" }, new[] { thickness.Text, offset.Text });
                Assert.False(thickness.Enabled);
                // The opening's diameter sets the thickness to a sixth of its radius and the offset to the radius.
                Field<TextBox>(form, "txtDiameter").Text = "300";
                Assert.Equal(new[] { "25", "150" }, new[] { thickness.Text, offset.Text });
                Assert.True(ok.Enabled);
                // Text that is no number yet, as a lone minus, changes nothing and disables OK until it is one.
                Field<TextBox>(form, "txtDiameter").Text = "-";
                Assert.Equal(new[] { "25", "150" }, new[] { thickness.Text, offset.Text });
                Assert.False(ok.Enabled);
                // A rectangle counts as a square of its width, else of its height.
                Field<TextBox>(form, "txtDiameter").Text = "";
                Field<TextBox>(form, "txtHeight").Text = "120";
                Assert.Equal(new[] { "20", "120" }, new[] { thickness.Text, offset.Text });
                Field<TextBox>(form, "txtWidth").Text = "240";
                Assert.Equal(new[] { "40", "240" }, new[] { thickness.Text, offset.Text });
                // Outer sizes come from the boxes in feet; inner ones need the punch form, so they are 0 here.
                Assert.Equal(240 * Mm, form.BushingOutWidth, 9);
                Assert.Equal(0, form.BushingInWidth);
                // A picked pipe's diameter and a picked duct's width and height go into the boxes in millimetres.
                var doc = Start(Model(Duct)).Document();
                form.SetPipeParaByUser(doc.GetElement(new ElementId(20)));
                Assert.Equal(100, double.Parse(Field<TextBox>(form, "txtDiameter").Text), 9);
                form.SetPipeParaByUser(doc.GetElement(new ElementId(22)));
                Assert.Equal(new[] { 400.0, 250.0 }, new[] { "txtWidth", "txtHeight" }.Select(b => Math.Round(double.Parse(Field<TextBox>(form, b).Text), 9)));
                // Of several pipes the first is kept and gives the sizes; the others are deleted, and not read after.
                using (var t = new Transaction(doc, "pipes"))
                {
                    t.Start();
                    ((Pipe)doc.GetElement(new ElementId(21))).Diameter = 150 * Mm;
                    var kept = form.SetPipesParaByUser(new[] { 20, 21 }.Select(i => doc.GetElement(new ElementId(i))).ToList(), doc);
                    t.Commit();
                    Assert.Equal(20, kept.Id.IntegerValue);
                }
                Assert.Null(doc.GetElement(new ElementId(21)));
                Assert.Equal(100, double.Parse(Field<TextBox>(form, "txtDiameter").Text), 9);
            }
            // With the punch form, a rectangular sleeve's inner sizes lose its thickness on both sides.
            using (var form = new InputForm(new PunchForm()))
            {
                Field<TextBox>(form, "txtWidth").Text = "400";
                Field<TextBox>(form, "txtHeight").Text = "250";
                Field<TextBox>(form, "tbBushingThickness").Text = "40";
                Assert.Equal(320 * Mm, form.BushingInWidth, 9);
                Assert.Equal(170 * Mm, form.BushingInHeight, 9);
            }
        }

        [Fact]
        public void PipesCrossOnlyWhereTheyPassThroughTheHostsExtent()
        {
            string Pipe(int id, double x0, double y0, double z0, double x1, double y1, double z1) =>
                "<element id=\"" + id + "\" class=\"Pipe\" category=\"OST_PipeCurves\" level=\"100\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 +
                "\" z0=\"" + z0 + "\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"" + z1 + "\"/></element>";
            var host = Start(Model(Pipe(40, 2, 1, 3, 18, 1, 3) + Pipe(41, 5, 2, 3, 5, 9, 3) + Pipe(42, 25, -5, 3, 25, 5, 3) +
                                   Pipe(43, 5, -5, 12, 5, 5, 12) + Pipe(44, 30, 5, 5, 30, 5, 15) + Pipe(45, 5, -5, 4, 5, 5, 14)));
            var pbl = new PunchBusinessLogic { UiDocument = host.UIApplication.ActiveUIDocument };
            var doc = host.Document();
            Func<int, int[]> hosts = id => pbl.GetCrossings((MEPCurve)doc.GetElement(new ElementId(id))).Select(c => c.Host.Id.IntegerValue).ToArray();
            // Parallel to the wall, ending before it, past its end, above its top, beside the floor: no crossing.
            foreach (int id in new[] { 40, 41, 42, 43, 44 }) Assert.Empty(hosts(id));
            // A sloping pipe crosses both; in the wall its length is the wall's width over the slope's cosine.
            Assert.Equal(new[] { 11, 13 }, hosts(45));
            var wall = pbl.GetCrossings((MEPCurve)doc.GetElement(new ElementId(45)))[0];
            Assert.True(wall.Point.IsAlmostEqualTo(new XYZ(5, 0, 9)));
            Assert.Equal(200 * Mm * Math.Sqrt(2), wall.Depth, 9);
        }

        static PunchForm ShownPunchForm() => Application.OpenForms.OfType<PunchForm>().Single(f => f.Visible);

        [Fact]
        public void SmartPunchOpensTheSelectedPipesCrossingsWhenItsWindowClosesAndRemembersItsChoices()
        {
            var host = Start(Model(), 20);
            Assert.Equal(Result.Succeeded, host.Run("CommandSmartPunch"));
            var form = ShownPunchForm();
            Assert.Equal(20, form.MepCurve.Id.IntegerValue);
            Assert.Equal(100, form.DimMepCrv.Diameter, 9);
            form.HitBehaviorMode = 0;
            form.isConsolidateOpening = true;
            form.Close();
            var doc = host.Document();
            // The window only raises the work; it runs in the API context of the host's next idle turn.
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(Opening)).ToElements());
            host.Idle();
            // The wall opening is 50 mm bigger than the pipe on each side.
            var opening = new FilteredElementCollector(doc).OfClass(typeof(Opening)).Cast<Opening>().Single();
            Assert.Equal(11, opening.Host.Id.IntegerValue);
            Assert.True(opening.BoundaryRect[0].IsAlmostEqualTo(new XYZ(5 - 100 * Mm, 0, 3 - 100 * Mm)));
            Assert.Equal(new[] { 11 }, host.UIApplication.ActiveUIDocument.ShownElementIds.Select(i => i.IntegerValue));

            // The next run starts from the choices made; only locating makes no opening.
            host = Start(Model(), 21);
            Assert.Equal(Result.Succeeded, host.Run("CommandSmartPunch"));
            form = ShownPunchForm();
            Assert.Equal(0, form.HitBehaviorMode);
            Assert.True(form.isConsolidateOpening);
            Field<CheckBox>(form, "chkLocated").Checked = true;
            form.Close();
            host.Idle();
            Assert.Empty(new FilteredElementCollector(host.Document()).OfClass(typeof(Opening)).ToElements());
        }

        [Fact]
        public void SmartPunchMarksTheHitsWithArcsInSectionsAndDisablesItselfInOtherViews()
        {
            var host = Start(Model("", "4"), 20);
            Assert.Equal(Result.Succeeded, host.Run("CommandSmartPunch"));
            var form = ShownPunchForm();
            form.HitBehaviorMode = 2;
            form.Close();
            host.Idle();
            var doc = host.Document();
            // One circle round the wall crossing, 50 mm outside the pipe, in the section.
            var arc = (Arc)new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).Cast<DetailCurve>().Single().GeometryCurve;
            Assert.Equal(100 * Mm, arc.Radius, 9);
            Assert.True(arc.Center.IsAlmostEqualTo(new XYZ(5, 0, 3)));

            // A pipe that crosses nothing stops before the arcs are touched.
            host = Start(Model("", "4"));
            Assert.Equal(Result.Succeeded, host.Run("CommandSmartPunch"));
            ShownPunchForm().Close();
            host.Idle();
            Assert.Empty(new FilteredElementCollector(host.Document()).OfClass(typeof(Opening)).ToElements());

            // Switching to a 3D view disables the open tab; a section keeps it.
            host = Start(Model("<element id=\"5\" class=\"View3D\" name=\"{3D}\"/>"), 20);
            host.Run("CommandSmartPunch");
            form = ShownPunchForm();
            host.UIApplication.ActivateView((View)host.Document().GetElement(new ElementId(4)));
            Assert.True(form.tabControl1.TabPages[0].Enabled);
            host.UIApplication.ActivateView((View)host.Document().GetElement(new ElementId(5)));
            Assert.False(form.tabControl1.TabPages[0].Enabled);
            form.Close();

            // Once the window is closed, switching to such a view leaves it alone.
            host = Start(Model("<element id=\"5\" class=\"View3D\" name=\"{3D}\"/>"), 20);
            host.Run("CommandSmartPunch");
            ShownPunchForm().Close();
            host.Idle();
            host.UIApplication.ActivateView((View)host.Document().GetElement(new ElementId(5)));
        }
    }
}
