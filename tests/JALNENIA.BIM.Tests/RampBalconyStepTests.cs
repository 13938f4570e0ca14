/*
 * These tests drive toolbox commands and forms against a model that is written as XML to a
 * temporary file and opened through AddIns.Start. Model builds that file, ModelLine supplies
 * straight model curves along the X axis, and Run feeds picks to a command while capturing console
 * output and closing modal dialogs. Each test then checks the floors, walls, messages or form
 * values that result. PickQueue and the singleton UIApplication are static state shared across
 * runs, so each helper resets or sets them before acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitToolBox;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Ramps along a path, the gentle-slope editor, balconies and steps.</summary>
    public class RampBalconyStepTests
    {
        /// <summary>A model with a level, a plan view, a floor and wall type, the line styles and the given elements.</summary>
        static string Model(string elements)
        {
            // A fresh Guid-named directory per call keeps parallel or repeated tests from
            // overwriting each other's model file.
            string dir = Path.Combine(Path.GetTempPath(), "t6-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Ramp.xml");
            // The activeView value 3 points at the ViewPlan element. In the ramp tests, lines of
            // style 20 serve as the boundary and style 21 as the direction path. Style 22 is a
            // third style that fits neither role.
            File.WriteAllText(path, "<model title=\"Ramp\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"Generic - 200mm\"><param name=\"Width\" bip=\"WALL_ATTR_WIDTH_PARAM\" type=\"Double\" value=\"0.6\"/></element>" +
                "<element id=\"12\" class=\"FloorType\" name=\"Generic\"/>" +
                "<element id=\"20\" class=\"GraphicsStyle\" name=\"&lt;Sketch&gt;\"/><element id=\"21\" class=\"GraphicsStyle\" name=\"&lt;Window In Wall [Open]&gt;\"/>" +
                "<element id=\"22\" class=\"GraphicsStyle\" name=\"Thin Lines\"/>" + elements + "</model>");
            return path;
        }

        /// <summary>
        /// Every line lies on y=0, z=0, so only its X range varies, from x0 to x1.
        /// </summary>
        static string ModelLine(int id, int style, double x0, double x1) =>
            "<element id=\"" + id + "\" class=\"ModelCurve\" lineStyle=\"" + style + "\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"0\" z0=\"0\" x1=\"" + x1 + "\" y1=\"0\" z1=\"0\"/></element>";

        /// <summary>Runs the command with the picks, closing each message box it shows; gives the result and the messages' texts.</summary>
        static string Run(RevitHost.Host host, string command, out Result result, params int[] picks)
        {
            // The queue is static, so it is cleared first. This keeps picks left over from an
            // earlier run out of this command; the given ids follow in order, then EnqueueDone.
            Autodesk.Revit.UI.Selection.PickQueue.Clear();
            foreach (int id in picks) Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new ElementId(id));
            Autodesk.Revit.UI.Selection.PickQueue.EnqueueDone();
            var texts = new StringWriter();
            TextWriter console = Console.Out;
            // This is a Windows Forms timer, so Tick runs on the UI thread's message loop. A modal
            // message box runs its own loop, which lets the tick fire every 50 ms while the box is
            // up and close it.
            var timer = new Timer { Interval = 50 };
            // The open forms are copied with ToList before closing, because closing a form changes
            // Application.OpenForms during the enumeration.
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
            // Anything written to Console during the command is collected in texts and returned to
            // the caller.
            Console.SetOut(texts);
            timer.Start();
            // The finally block stops the timer and restores the console even if the command
            // throws. Otherwise later tests would write into a stale writer, and a live timer
            // could close their forms.
            try { result = host.Run("JALNENIA.BIM.RevitToolBox." + command); }
            finally { timer.Stop(); timer.Dispose(); Console.SetOut(console); }
            return texts.ToString();
        }

        /// <summary>
        /// A 10 by 5 ft rectangle at z 0 on level 100 with floor type 12, given as four lines that
        /// close the loop.
        /// </summary>
        const string Floor40 = "<element id=\"40\" class=\"Floor\" category=\"OST_Floors\" level=\"100\" type=\"12\">" +
            "<curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"10\" y1=\"0\" z1=\"0\"/><curve kind=\"line\" x0=\"10\" y0=\"0\" z0=\"0\" x1=\"10\" y1=\"5\" z1=\"0\"/>" +
            "<curve kind=\"line\" x0=\"10\" y0=\"5\" z0=\"0\" x1=\"0\" y1=\"5\" z1=\"0\"/><curve kind=\"line\" x0=\"0\" y0=\"5\" z0=\"0\" x1=\"0\" y1=\"0\" z1=\"0\"/></element>";

        [Fact]
        public void RampAlongAPathIsTwoSlabsBesideIt()
        {
            // The boundary runs from x=0 to 20. The path line runs from x=10 back to 5 on the same
            // axis.
            var host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 10, 5)));
            Run(host, "CommandRamp", out Result result, 30, 31);
            Assert.Equal(Result.Succeeded, result);
            var floors = new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            Assert.Equal(2, floors.Count);
            // 600 mm becomes about 1.968504 ft at 304.8 mm per foot. One slab should span Y from
            // -side to 0 and the other from 0 to side, so they sit on either side of the path.
            double side = 600 / 304.8;
            // For each floor, this takes the min and max Y over its curves' start points, rounded
            // to 6 places. Sorting by the lower bound puts the -Y slab first.
            var extents = floors.Select(f => Tuple.Create(Math.Round(f.Profile.Min(c => c.GetEndPoint(0).Y), 6), Math.Round(f.Profile.Max(c => c.GetEndPoint(0).Y), 6)))
                .OrderBy(t => t.Item1).ToList();
            Assert.Equal(Tuple.Create(Math.Round(-side, 6), 0.0), extents[0]);
            Assert.Equal(Tuple.Create(0.0, Math.Round(side, 6)), extents[1]);
            // Both slabs run the full 20 ft of the boundary line in X.
            Assert.All(floors, f => Assert.Equal(20.0, f.Profile.Max(c => c.GetEndPoint(0).X) - f.Profile.Min(c => c.GetEndPoint(0).X), 6));
            Assert.Equal(new[] { "URampBottomFloor", "URampTopFloor" }, floors.Select(f => f.LookupParameter("标记").AsString()).OrderBy(m => m));
            // Each slab keeps the ramp's tag: start and end points, curve count, width and side.
            Floor top = floors.Single(f => f.LookupParameter("标记").AsString() == "URampTopFloor");
            // The Data string on the schema found by Ramp.RampFileldGuid is comma-separated. Index
            // 8 is not checked here, and index 9 holds the side, matching the slab's mark.
            string[] tag = top.GetEntity(Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(Ramp.RampFileldGuid)).Get<string>("Data").Split(',');
            Assert.Equal(new[] { "20", "0", "0", "1", "0", "0", "0", "1" }, tag.Take(8));
            Assert.Equal("Top", tag[9]);
        }

        [Fact]
        public void AloneFloorRampRefusesLinesOfAnotherStyleOrAPathOffTheBoundary()
        {
            // A single line of style 22 fails both checks in one run. The command still returns
            // Succeeded and reports the problems only as messages.
            var host = AddIns.Start(Model(ModelLine(30, 22, 0, 20)));
            string shown = Run(host, "CommandAloneFloorRamp", out Result result, 30);
            Assert.Equal(Result.Succeeded, result);
            Assert.Contains("选择相关线条类型不正确", shown);
            Assert.Contains("边界曲线不全", shown);

            // The path from 30 to 40 lies outside the boundary from 0 to 20.
            host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 30, 40)));
            Assert.Contains("方向路径曲线不在边界曲线上", Run(host, "CommandAloneFloorRamp", out result, 30, 31));

            // With the path from 5 to 10 inside the boundary, no message is shown, yet no floor is
            // made in this model.
            host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 5, 10)));
            Assert.Equal("", Run(host, "CommandAloneFloorRamp", out result, 30, 31));
            Assert.Equal(0, new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).GetElementCount());

            // A boundary line alone is no closed profile: no floor is made, and the user is told why.
            host = AddIns.Start(Model("<element id=\"23\" class=\"GraphicsStyle\" name=\"&lt;Floor System Boundary&gt;\"/>" +
                ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 5, 10) + ModelLine(32, 23, 0, 20)));
            Assert.Contains("楼板生成失败", Run(host, "CommandAloneFloorRamp", out result, 30, 31, 32));
            Assert.Equal(0, new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).GetElementCount());
        }

        [Fact]
        public void EditRampAndSectionNeedTheirFloors()
        {
            var host = AddIns.Start(Model(Floor40 + ModelLine(30, 20, 0, 20) + Floor40.Replace("\"40\"", "\"41\"").Replace("type=\"12\">",
                "type=\"12\"><param name=\"Thickness\" bip=\"FLOOR_ATTR_THICKNESS_PARAM\" type=\"Double\" value=\"0.5\"/>")));
            // Picking one floor where two are needed cancels the command with its message.
            Assert.Contains("没有选择两个楼板图元", Run(host, "CommandEditRamp", out Result result, 40));
            Assert.Equal(Result.Cancelled, result);
            // Picking a model line instead of a floor cancels with a different message.
            Assert.Contains("没有选择一个楼板图元", Run(host, "CommandSection", out result, 30));
            Assert.Equal(Result.Cancelled, result);
            // A floor has no location curve: the section measures it all the same, and refuses this plain slab with its message.
            Assert.Contains("楼板/扶手类型不符", Run(host, "CommandSection", out result, 40));
            Assert.Equal(Result.Cancelled, result);
            Assert.Contains("楼板/扶手类型不符", Run(host, "CommandSection", out result, 41)); // a slab with a thickness: its top is one loop
            Assert.Equal(Result.Cancelled, result);
            // The same slab on an upper level, lowered from it, is measured at its own top as the one at zero is.
            host = AddIns.Start(Model("<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                Floor40.Replace("level=\"100\" type=\"12\">", "level=\"101\" type=\"12\"><param name=\"Height Offset From Level\" bip=\"FLOOR_HEIGHTABOVELEVEL_PARAM\" type=\"Double\" value=\"-0.5\"/>")));
            // Level 2 sits at 10 ft and the floor is offset by -0.5 ft, so its top is at 9.5 ft,
            // yet it is refused the same way.
            Assert.Contains("楼板/扶手类型不符", Run(host, "CommandSection", out result, 40));
            Assert.Equal(Result.Cancelled, result);
        }

        /// <summary>Draws a balcony of the kind from three picks: the edge (0,0)-(10,0), then a point towards +Y near the start; or,
        /// for the offset kind, from a point on the +Y face of the wall (0,0)-(10,0) and that wall.</summary>
        static Document Balcony(string kind)
        {
            // Wall type 10 is 0.6 ft wide, so the wall's faces lie at y=-0.3 and y=+0.3.
            var host = AddIns.Start(Model("<element id=\"11\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"10\">" +
                "<curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"10\" y1=\"0\" z1=\"0\"/></element>"));
            Document doc = host.Document();
            // The static UIApplication is set before the form and LzBalcony are built, so anything
            // reading it sees this test's host.
            JALNENIA.BIM.RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            using (var form = new FormDrawBalcony())
            {
                // The type lists are assigned before Show so the form has them when it loads.
                form.listWallTypesStr = new FilteredElementCollector(doc).OfClass(typeof(WallType)).Cast<WallType>().ToList();
                form.listFloorTypesStr = new FilteredElementCollector(doc).OfClass(typeof(FloorType)).Cast<FloorType>().ToList();
                form.Show();
                ((RadioButton)form.Controls.Find(kind, true)[0]).Checked = true;
                // 1524 mm is 5 ft, which is why the floors below reach Y=5, or Y=5.3 from the wall
                // face.
                form.Controls.Find("tbExtendDis", true)[0].Text = "1524";
                form.Controls.Find("tbHandRailingHeight", true)[0].Text = "1100";
                form.Controls.Find("tbFloorLevel", true)[0].Text = "0";
                Autodesk.Revit.UI.Selection.PickQueue.Clear();
                if (kind == "rdboffSet")
                {
                    // The first pick carries a point on the +Y face. The second is the wall
                    // element alone.
                    Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new ElementId(11), new XYZ(5, 0.3, 0));
                    Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new ElementId(11));
                    Autodesk.Revit.UI.Selection.PickQueue.EnqueueDone();
                    new LzBalcony(host.UIApplication.ActiveUIDocument, form).CreateBalconyByWallOffset(host.UIApplication);
                    return doc;
                }
                // The first two points give the edge (0,0)-(10,0). The third, (3,4), sets the +Y
                // side and lies nearer the start.
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(0, 0, 0));
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(10, 0, 0));
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(3, 4, 0));
                new LzBalcony(host.UIApplication.ActiveUIDocument, form).CreateSimpleBalcony(host.UIApplication);
            }
            return doc;
        }

        /// <summary>The walls the balcony made (the model's wall 11 aside).</summary>
        static List<Wall> Railings(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>().Where(w => w.Id.IntegerValue != 11).ToList();

        [Fact]
        public void BalconiesAreAFloorWithTheirKindsRailings()
        {
            Document doc = Balcony("rdbbulgy");
            Floor floor = new FilteredElementCollector(doc).OfClass(typeof(Floor)).Cast<Floor>().Single();
            // The edge from x=0 to 10 is pushed 5 ft toward the third point's side.
            Assert.Equal(5.0, floor.Profile.Max(c => c.GetEndPoint(0).Y), 6);
            Assert.Equal(10.0, floor.Profile.Max(c => c.GetEndPoint(0).X), 6);
            var walls = Railings(doc);
            Assert.Equal(3, walls.Count);
            // Each railing height is 1100 mm, about 3.608924 ft.
            Assert.All(walls, w => Assert.Equal(1100 / 304.8, w.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble(), 6));

            // Eaves: the outer edge and the side far from the third point (the end side); concave: the outer edge only.
            var eaves = Railings(Balcony("rdbShade")).Select(w => ((LocationCurve)w.Location).Curve).ToList();
            // The third point has x=3, so the far side is the end at x=10, and one railing lies
            // along that line.
            Assert.Equal(2, eaves.Count);
            Assert.Contains(eaves, c => Math.Abs(c.GetEndPoint(0).X - 10) < 1e-6 && Math.Abs(c.GetEndPoint(1).X - 10) < 1e-6);
            Assert.Single(Railings(Balcony("rdbConcave")));

            // Offset from a wall: the floor runs from the picked face out by the distance, railed on three sides.
            doc = Balcony("rdboffSet");
            floor = new FilteredElementCollector(doc).OfClass(typeof(Floor)).Cast<Floor>().Single();
            // The floor starts at the picked face, y=0.3, and ends 5 ft further out at 5.3.
            Assert.Equal(0.3, floor.Profile.Min(c => c.GetEndPoint(0).Y), 6);
            Assert.Equal(5.3, floor.Profile.Max(c => c.GetEndPoint(0).Y), 6);
            Assert.Equal(3, Railings(doc).Count);
        }

        [Fact]
        public void StepsCountAndHeightFollowTheLayout()
        {
            // Level 2 is 3500 mm up, about 11.482940 ft, and the form fields below are in
            // millimetres.
            var host = AddIns.Start(Model("<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"" + 3500 / 304.8 + "\"/></element>"));
            Document doc = host.Document();
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            var types = new FilteredElementCollector(doc).OfClass(typeof(FloorType)).Cast<FloorType>().ToList();
            JALNENIA.BIM.RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            // Levels are passed in rising elevation order, together with the floor types and null.
            using (var form = new DrawTJForm(levels, types, null))
            {
                form.Show();
                form.Controls.Find("txtTJTopLevel", true)[0].Text = "3500";
                form.Controls.Find("txtTJBottomLevel", true)[0].Text = "0";
                ((RadioButton)form.Controls.Find("radRectYJTJ", true)[0]).Checked = true;
                // With 3500 mm between levels, this layout gives 1750, half the height.
                Assert.Equal(1750, form.TaBuHeight, 6);
                ((RadioButton)form.Controls.Find("radRecSinTJ", true)[0]).Checked = true;
                // sqrt(2·3.5²) = sqrt(24.5) ≈ 4.9497, and 4.9497 / 0.28 ≈ 17.68, which rounds to
                // 18 steps. The height becomes 1166.6667, a third of 3500.
                Assert.Equal(Math.Round(Math.Sqrt(2 * 3.5 * 3.5) / 0.28), form.TaBuNum);
                Assert.Equal(1166.6667, form.TaBuHeight, 6);
                ((RadioButton)form.Controls.Find("radArcTJ", true)[0]).Checked = true;
                // sqrt(7·3.5²) = sqrt(85.75) ≈ 9.2601, and 9.2601 / 0.28 ≈ 33.07, which rounds to
                // 33 steps at the full 3500 height.
                Assert.Equal(Math.Round(Math.Sqrt(7 * 3.5 * 3.5) / 0.28), form.TaBuNum);
                Assert.Equal(3500, form.TaBuHeight, 6);
                // The right-angle double layout has no step count: the label shows 0, not the arc's count.
                ((RadioButton)form.Controls.Find("radRectYJTJ", true)[0]).Checked = true;
                Assert.Equal("0", form.Controls.Find("labTaBuNum", true)[0].Text);
                // Trying the arbitrary layout and coming back gives the step width back.
                ((RadioButton)form.Controls.Find("radArbitraryDrawTJ", true)[0]).Checked = true;
                ((RadioButton)form.Controls.Find("radArcTJ", true)[0]).Checked = true;
                // The step width comes back as 300 after the arbitrary layout is left.
                Assert.Equal(300, form.TaBuWidth);
                // A top of 3500 over a bottom of 0 is accepted.
                Assert.True(form.DataIsRight);
                form.Controls.Find("txtTJBottomLevel", true)[0].Text = "4000";
                // A bottom of 4000, above the top, is rejected.
                Assert.False(form.DataIsRight);
                form.Controls.Find("txtTJBottomLevel", true)[0].Text = "x";
                // A non-numeric bottom level leaves the step count at 0.
                Assert.Equal(0, form.TaBuNum);
            }
        }
    }
}
