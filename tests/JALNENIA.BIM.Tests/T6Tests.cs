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
    /// <summary>Cluster T6: ramps along a path, the gentle-slope editor, balconies and steps.</summary>
    public class T6Tests
    {
        /// <summary>A model with a level, a plan view, a floor and wall type, the line styles and the given elements.</summary>
        static string Model(string elements)
        {
            string dir = Path.Combine(Path.GetTempPath(), "t6-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Ramp.xml");
            File.WriteAllText(path, "<model title=\"Ramp\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"Generic - 200mm\"><param name=\"Width\" bip=\"WALL_ATTR_WIDTH_PARAM\" type=\"Double\" value=\"0.6\"/></element>" +
                "<element id=\"12\" class=\"FloorType\" name=\"Generic\"/>" +
                "<element id=\"20\" class=\"GraphicsStyle\" name=\"&lt;Sketch&gt;\"/><element id=\"21\" class=\"GraphicsStyle\" name=\"&lt;Window In Wall [Open]&gt;\"/>" +
                "<element id=\"22\" class=\"GraphicsStyle\" name=\"Thin Lines\"/>" + elements + "</model>");
            return path;
        }

        static string ModelLine(int id, int style, double x0, double x1) =>
            "<element id=\"" + id + "\" class=\"ModelCurve\" lineStyle=\"" + style + "\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"0\" z0=\"0\" x1=\"" + x1 + "\" y1=\"0\" z1=\"0\"/></element>";

        /// <summary>Runs the command with the picks, closing each message box it shows; gives the result and the messages' texts.</summary>
        static string Run(RevitHost.Host host, string command, out Result result, params int[] picks)
        {
            Autodesk.Revit.UI.Selection.PickQueue.Clear();
            foreach (int id in picks) Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new ElementId(id));
            Autodesk.Revit.UI.Selection.PickQueue.EnqueueDone();
            var texts = new StringWriter();
            TextWriter console = Console.Out;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
            Console.SetOut(texts);
            timer.Start();
            try { result = host.Run("JALNENIA.BIM.RevitToolBox." + command); }
            finally { timer.Stop(); timer.Dispose(); Console.SetOut(console); }
            return texts.ToString();
        }

        const string Floor40 = "<element id=\"40\" class=\"Floor\" category=\"OST_Floors\" level=\"100\" type=\"12\">" +
            "<curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"10\" y1=\"0\" z1=\"0\"/><curve kind=\"line\" x0=\"10\" y0=\"0\" z0=\"0\" x1=\"10\" y1=\"5\" z1=\"0\"/>" +
            "<curve kind=\"line\" x0=\"10\" y0=\"5\" z0=\"0\" x1=\"0\" y1=\"5\" z1=\"0\"/><curve kind=\"line\" x0=\"0\" y0=\"5\" z0=\"0\" x1=\"0\" y1=\"0\" z1=\"0\"/></element>";

        [Fact]
        public void RampAlongAPathIsTwoSlabsBesideIt()
        {
            var host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 10, 5)));
            Run(host, "CommandRamp", out Result result, 30, 31);
            Assert.Equal(Result.Succeeded, result);
            var floors = new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            Assert.Equal(2, floors.Count);
            double side = 600 / 304.8;
            var extents = floors.Select(f => Tuple.Create(Math.Round(f.Profile.Min(c => c.GetEndPoint(0).Y), 6), Math.Round(f.Profile.Max(c => c.GetEndPoint(0).Y), 6)))
                .OrderBy(t => t.Item1).ToList();
            Assert.Equal(Tuple.Create(Math.Round(-side, 6), 0.0), extents[0]);
            Assert.Equal(Tuple.Create(0.0, Math.Round(side, 6)), extents[1]);
            Assert.All(floors, f => Assert.Equal(20.0, f.Profile.Max(c => c.GetEndPoint(0).X) - f.Profile.Min(c => c.GetEndPoint(0).X), 6));
            Assert.Equal(new[] { "URampBottomFloor", "URampTopFloor" }, floors.Select(f => f.LookupParameter("标记").AsString()).OrderBy(m => m));
        }

        [Fact]
        public void AloneFloorRampRefusesLinesOfAnotherStyleOrAPathOffTheBoundary()
        {
            var host = AddIns.Start(Model(ModelLine(30, 22, 0, 20)));
            string shown = Run(host, "CommandAloneFloorRamp", out Result result, 30);
            Assert.Equal(Result.Succeeded, result);
            Assert.Contains("选择相关线条类型不正确", shown);
            Assert.Contains("边界曲线不全", shown);

            host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 30, 40)));
            Assert.Contains("方向路径曲线不在边界曲线上", Run(host, "CommandAloneFloorRamp", out result, 30, 31));

            host = AddIns.Start(Model(ModelLine(30, 20, 0, 20) + ModelLine(31, 21, 5, 10)));
            Assert.Equal("", Run(host, "CommandAloneFloorRamp", out result, 30, 31));
            Assert.Equal(0, new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).GetElementCount());
        }

        [Fact]
        public void EditRampAndSectionNeedTheirFloors()
        {
            var host = AddIns.Start(Model(Floor40 + ModelLine(30, 20, 0, 20)));
            Assert.Contains("没有选择两个楼板图元", Run(host, "CommandEditRamp", out Result result, 40));
            Assert.Equal(Result.Cancelled, result);
            Assert.Contains("没有选择一个楼板图元", Run(host, "CommandSection", out result, 30));
            Assert.Equal(Result.Cancelled, result);
        }

        [Fact]
        public void ABulgyBalconyFromThreePointsIsAFloorWithThreeRailingWalls()
        {
            var host = AddIns.Start(Model(""));
            Document doc = host.Document();
            using (var form = new FormDrawBalcony())
            {
                form.listWallTypesStr = new FilteredElementCollector(doc).OfClass(typeof(WallType)).Cast<WallType>().ToList();
                form.listFloorTypesStr = new FilteredElementCollector(doc).OfClass(typeof(FloorType)).Cast<FloorType>().ToList();
                form.Show();
                ((RadioButton)form.Controls.Find("rdbbulgy", true)[0]).Checked = true;
                form.Controls.Find("tbExtendDis", true)[0].Text = "1524";
                form.Controls.Find("tbHandRailingHeight", true)[0].Text = "1100";
                form.Controls.Find("tbFloorLevel", true)[0].Text = "0";
                Autodesk.Revit.UI.Selection.PickQueue.Clear();
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(0, 0, 0));
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(10, 0, 0));
                Autodesk.Revit.UI.Selection.PickQueue.Enqueue(new XYZ(3, 4, 0));
                new LzBalcony(host.UIApplication.ActiveUIDocument, form).CreateSimpleBalcony(host.UIApplication);
            }
            Floor floor = new FilteredElementCollector(doc).OfClass(typeof(Floor)).Cast<Floor>().Single();
            Assert.Equal(5.0, floor.Profile.Max(c => c.GetEndPoint(0).Y), 6);
            Assert.Equal(3, new FilteredElementCollector(doc).OfClass(typeof(Wall)).GetElementCount());
        }
    }
}
