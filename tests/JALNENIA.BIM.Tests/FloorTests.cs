/*
 * Drives the floor commands and floor windows against a host that loads a model from an XML file.
 * Model writes a temporary file with two levels, a plan view and two floor types, then appends
 * each test's elements; the Line, HalfCircle, Detail and Square helpers build that element XML.
 * Start puts the picks in the static PickQueue before the host starts, and Run runs a command
 * while a timer records and closes each message box. The tests then read the Floor elements back
 * and check their type, level and profile curves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIM.RevitToolBox;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Floors from detail lines, filled regions, rooms, and rooms bounded by walls.</summary>
    public class FloorTests
    {
        /// <summary>A model with "Level 1" (100) and "Level 2" (101), the plan of Level 1 (3, active), the floor types
        /// 常规 - 150mm (5) and 门槛板 (6), and the given elements.</summary>
        static string Model(string elements)
        {
            // A new Guid in each name gives every model its own file, so two models built in one
            // test do not overwrite each other.
            string path = Path.Combine(Path.GetTempPath(), "t5-" + Guid.NewGuid() + ".xml");
            // The caller's elements go in last, just before the closing tag, so their ids can
            // refer to level 100, view 3 and types 5 and 6 declared above them.
            File.WriteAllText(path, "<model title=\"Floors\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" +
                "<element id=\"5\" class=\"FloorType\" name=\"常规 - 150mm\" category=\"OST_Floors\"/>" +
                "<element id=\"6\" class=\"FloorType\" name=\"门槛板\" category=\"OST_Floors\"/>" + elements + "</model>");
            return path;
        }

        /// <summary>
        /// The "R" format with the invariant culture writes a double that reads back as the same
        /// value, with a '.' decimal point whatever the thread culture is; Math.PI, for example,
        /// keeps all its digits in an arc's end angle.
        /// </summary>
        static string F(double v) => v.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>
        /// Every point lies at z = 0, and "more" is placed before "/&gt;" so it becomes further
        /// attributes of the curve, as the element="…" that Square adds.
        /// </summary>
        static string LineXml(double x0, double y0, double x1, double y1, string more = "") =>
            "<curve kind=\"line\" x0=\"" + F(x0) + "\" y0=\"" + F(y0) + "\" z0=\"0\" x1=\"" + F(x1) + "\" y1=\"" + F(y1) + "\" z1=\"0\"" + more + "/>";

        /// <summary>A half circle from centre+radius to centre−radius, turning counter-clockwise (up) or clockwise (down).</summary>
        static string HalfCircleXml(double cx, double cy, double r, bool up) =>
            "<curve kind=\"arc\" cx=\"" + F(cx) + "\" cy=\"" + F(cy) + "\" cz=\"0\" radius=\"" + F(r) + "\" start=\"0\" end=\"" + F(Math.PI) +
            "\" xx=\"1\" xy=\"0\" xz=\"0\" yx=\"0\" yy=\"" + (up ? "1" : "-1") + "\" yz=\"0\"/>";

        /// <summary>
        /// The class is picked from the curve text: HalfCircleXml output contains "arc" and becomes
        /// a DetailCurve, while LineXml output becomes a DetailLine, both drawn in view 3.
        /// </summary>
        static string Detail(int id, string curve) =>
            "<element id=\"" + id + "\" class=\"" + (curve.Contains("arc") ? "DetailCurve" : "DetailLine") + "\" category=\"OST_Lines\" view=\"3\">" + curve + "</element>";

        /// <summary>A square loop round (x0, y0)–(x1, y1); the element attribute names the bounding element of each side.</summary>
        static string Square(double x0, double y0, double x1, double y1, params int[] elements)
        {
            // The sides run bottom, right, top, left, and each starts where the previous one ends;
            // Square(0, 0, 4, 3) gives (0,0)→(4,0), (4,0)→(4,3), (4,3)→(0,3) and (0,3)→(0,0).
            var sides = new[] { new[] { x0, y0, x1, y0 }, new[] { x1, y0, x1, y1 }, new[] { x1, y1, x0, y1 }, new[] { x0, y1, x0, y0 } };
            // The i-th id is attached to the i-th side; with fewer ids, the later sides get no
            // element attribute, and an empty array gives none to any side.
            return "<loop>" + string.Concat(sides.Select((s, i) => LineXml(s[0], s[1], s[2], s[3],
                elements.Length > i ? " element=\"" + elements[i] + "\"" : ""))) + "</loop>";
        }

        static Host Start(string model, params int[] picks)
        {
            // The queue is static, so it is emptied first to keep picks left from an earlier test
            // out of this one.
            PickQueue.Clear();
            foreach (int id in picks) PickQueue.Enqueue(new ElementId(id));
            // The done marker is added only when there are picks; with none the queue stays empty,
            // which the tests treat as Esc at the pick.
            if (picks.Length > 0) PickQueue.EnqueueDone();
            // The host starts only after the queue is filled, so the command's first pick already
            // reads these ids.
            return AddIns.Start(model);
        }

        /// <summary>Runs the command while a timer closes each message box that shows, keeping its text.</summary>
        static Result Run(Host host, string command, List<string> messages)
        {
            // A Windows Forms timer ticks through the message loop, which a modal message box
            // keeps pumping, so the tick runs while the command waits on the box; it checks every
            // 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy of the open forms because Close removes a form from
                // Application.OpenForms while the loop walks it.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    // The message text is read by reflection from a private msgbox_text field;
                    // when that field is missing or holds no string, the window caption is kept
                    // instead.
                    messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string ?? form.Text);
                    form.Close();
                }
            };
            timer.Start();
            // The finally block stops and disposes the timer even when the command throws, so it
            // cannot close windows opened later in the test.
            try { return host.Run(command); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        static List<Floor> Floors(Host host) => new FilteredElementCollector(host.Document()).OfClass(typeof(Floor)).Cast<Floor>().ToList();

        /// <summary>
        /// Either direction counts, because a command may reverse a curve while it joins a loop;
        /// both ends must match within 1e-9.
        /// </summary>
        static bool HasEnds(Curve c, XYZ a, XYZ b) =>
            c.GetEndPoint(0).IsAlmostEqualTo(a, 1e-9) && c.GetEndPoint(1).IsAlmostEqualTo(b, 1e-9) ||
            c.GetEndPoint(0).IsAlmostEqualTo(b, 1e-9) && c.GetEndPoint(1).IsAlmostEqualTo(a, 1e-9);

        [Fact]
        public void LineToFloorMakesAFloorOfEachClosedLoopOfTheDetailLinesWithItsArcs()
        {
            // Loop 1: a square whose top is a half circle bulging up, picked out of order, one side drawn backwards, one line twice.
            // Loop 2: a half disc under a line, its arc drawn clockwise.
            string model = Model(Detail(20, LineXml(0, 0, 10, 0)) + Detail(21, LineXml(0, 0, 0, 10)) + Detail(22, HalfCircleXml(5, 10, 5, true)) +
                                 Detail(23, LineXml(10, 10, 10, 0)) + Detail(24, LineXml(10, 0, 0, 0)) +
                                 Detail(30, LineXml(20, 0, 30, 0)) + Detail(31, HalfCircleXml(25, 0, 5, false)));
            // The picks come out of loop order (20, 22, 21, 24, 23); 24 repeats 20 backwards as
            // (10,0)→(0,0), and 23 runs down from (10,10) to (10,0).
            var host = Start(model, 20, 22, 21, 24, 23, 30, 31);
            Assert.Equal(Result.Succeeded, Run(host, "CommandLineToFloor", new List<string>()));
            List<Floor> floors = Floors(host);
            // Two closed loops give two floors, and the square's profile of four curves shows that
            // the repeated bottom line did not become a fifth edge.
            Assert.Equal(2, floors.Count);
            Assert.All(floors, f => Assert.Equal("常规 - 150mm", f.FloorType.Name));
            // Level 100 is the level of the active plan view 3, and the type is the first floor
            // type of the model.
            Assert.All(floors, f => Assert.Equal(100, f.LevelId.IntegerValue));
            // The new floors are left selected, in the order the collector returns them.
            Assert.Equal(floors.Select(f => f.Id), host.UIApplication.ActiveUIDocument.Selection.GetElementIds());

            IList<Curve> square = floors.Single(f => f.Profile.Count == 4).Profile;
            Assert.Contains(square, c => HasEnds(c, new XYZ(0, 0, 0), new XYZ(10, 0, 0)));
            Assert.Contains(square, c => HasEnds(c, new XYZ(10, 0, 0), new XYZ(10, 10, 0)));
            Assert.Contains(square, c => HasEnds(c, new XYZ(0, 10, 0), new XYZ(0, 0, 0)));
            Arc top = square.OfType<Arc>().Single();
            // The arc midpoint at normalized parameter 0.5 is (5, 15): centre (5, 10) plus radius
            // 5 upward, so the top still bulges out of the square.
            Assert.True(top.Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(5, 15, 0), 1e-9));
            // The half disc has exactly two profile curves, the line from (20,0) to (30,0) and the
            // arc.
            Arc bottom = floors.Single(f => f.Profile.Count == 2).Profile.OfType<Arc>().Single();
            // Because the arc turns clockwise (yy = -1), its midpoint is the centre (25, 0) minus
            // 5 in y, that is (25, -5), below the line.
            Assert.True(bottom.Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(25, -5, 0), 1e-9));
            Assert.Equal(5, bottom.Radius, 9);
        }

        [Fact]
        public void LineToFloorSaysWhichLoopFailedAndMakesNoFloorOfAnOpenChain()
        {
            // Three sides of a square leave the chain from (0,0) to (0,10) open, so no loop
            // closes.
            var host = Start(Model(Detail(20, LineXml(0, 0, 10, 0)) + Detail(21, LineXml(10, 0, 10, 10)) + Detail(22, LineXml(10, 10, 0, 10))), 20, 21, 22);
            var messages = new List<string>();
            // The command still reports Succeeded; the failure reaches the user only as a single
            // message box.
            Assert.Equal(Result.Succeeded, Run(host, "CommandLineToFloor", messages));
            Assert.Empty(Floors(host));
            Assert.StartsWith("创建失败:", messages.Single());

            // Esc at the pick makes nothing.
            host = Start(Model(Detail(20, LineXml(0, 0, 10, 0))));
            // Nothing is queued here, and the messages list carries over from the first run
            // without being checked again.
            Assert.Equal(Result.Succeeded, Run(host, "CommandLineToFloor", messages));
            Assert.Empty(Floors(host));
        }

        [Fact]
        public void RegionToFloorMakesAFloorOfEachBoundaryOfThePickedRegions()
        {
            // One filled region holds two boundary loops, a 4 × 3 square and a 2 × 2 square, and
            // each loop should become its own floor.
            var host = Start(Model("<element id=\"7\" class=\"FilledRegionType\" name=\"Solid\"/>" +
                                   "<element id=\"40\" class=\"FilledRegion\" view=\"3\" type=\"7\">" + Square(0, 0, 4, 3) + Square(10, 0, 12, 2) + "</element>"), 40);
            Assert.Equal(Result.Succeeded, Run(host, "CommandRegionToFloor", new List<string>()));
            List<Floor> floors = Floors(host);
            Assert.Equal(2, floors.Count);
            Assert.All(floors, f => Assert.Equal(100, f.LevelId.IntegerValue));
            // The right side of the first square, from (4,0) to (4,3), must appear in one of the
            // floors.
            Assert.Contains(floors, f => f.Profile.Any(c => HasEnds(c, new XYZ(4, 0, 0), new XYZ(4, 3, 0))));
            Assert.Contains(floors, f => f.Profile.Any(c => HasEnds(c, new XYZ(12, 2, 0), new XYZ(10, 2, 0))));

            // Without a region picked the command is cancelled.
            host = Start(Model(""));
            // Unlike the line command, which returns Succeeded when nothing is picked, the region
            // command returns Cancelled.
            Assert.Equal(Result.Cancelled, Run(host, "CommandRegionToFloor", new List<string>()));
        }

        [Fact]
        public void RoomsToFloorsMakesAFloorOfEachRoomsBoundaryOnItsLevel()
        {
            // The room sits on level 101 while the active view is on level 100, so the result
            // shows that the floor follows the room's level and not the view's.
            var host = Start(Model("<element id=\"50\" class=\"Room\" name=\"Hall\" level=\"101\">" + Square(0, 0, 6, 4) + "</element>"), 50);
            Assert.Equal(Result.Succeeded, Run(host, "CommandRoomsToFloors", new List<string>()));
            Floor floor = Floors(host).Single();
            Assert.Equal(101, floor.LevelId.IntegerValue);
            Assert.Equal(4, floor.Profile.Count);
            Assert.Contains(floor.Profile, c => HasEnds(c, new XYZ(6, 0, 0), new XYZ(6, 4, 0)));
        }

        /// <summary>A room 0..20 × 0..10 bounded by four walls of a type that names the door floors' type, a 3 ft door at x = 5 in
        /// the south wall, and a filled region inside the room.</summary>
        static string WalledRoom(string floorTypeName, bool walls = true)
        {
            // These four sides, in Square's order, become walls 60 to 63 and the room's boundary,
            // so wall 60 is the south side that hosts the door.
            string[] lines = { LineXml(0, 0, 20, 0), LineXml(20, 0, 20, 10), LineXml(20, 10, 0, 10), LineXml(0, 10, 0, 0) };
            // Wall type 8 is 0.5 wide and carries the floor type name and a layer index as
            // parameters; door type 9 is 3 wide, and without walls neither walls nor the door are
            // written.
            return "<element id=\"7\" class=\"FilledRegionType\" name=\"Solid\"/>" +
                "<element id=\"8\" class=\"WallType\" name=\"常规 - 200mm\" category=\"OST_Walls\">" +
                "<param name=\"Width\" bip=\"WALL_ATTR_WIDTH_PARAM\" type=\"Double\" value=\"0.5\"/>" +
                "<param name=\"类型命名规则字段\" type=\"String\" value=\"" + floorTypeName + "\"/>" +
                "<param name=\"子墙生成楼板的层（0开始）\" type=\"Integer\" value=\"1\"/></element>" +
                (walls ? string.Concat(lines.Select((l, i) => "<element id=\"" + (60 + i) + "\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"8\">" + l + "</element>")) : "") +
                "<element id=\"9\" class=\"FamilySymbol\" name=\"M0921\" category=\"OST_Doors\"><param name=\"Width\" bip=\"DOOR_WIDTH\" type=\"Double\" value=\"3\"/></element>" +
                (walls ? "<element id=\"70\" class=\"FamilyInstance\" category=\"OST_Doors\" type=\"9\" host=\"60\"><point x=\"5\" y=\"0\" z=\"0\"/></element>" : "") +
                "<element id=\"50\" class=\"Room\" name=\"Hall\" level=\"100\">" + Square(0, 0, 20, 10, walls ? new[] { 60, 61, 62, 63 } : new int[0]) + "</element>" +
                "<element id=\"40\" class=\"FilledRegion\" view=\"3\" type=\"7\">" + Square(8, 4, 12, 6) + "</element>";
        }

        [Fact]
        public void BeamWallColToFloorFloorsTheDoorwaysOfTheRoomsWallsAndRemovesTheRegion()
        {
            // The picked element is the filled region 40 that lies inside the room.
            var host = Start(Model(WalledRoom("门槛板")), 40);
            Assert.Equal(Result.Succeeded, Run(host, "CommandBeamWallColToFloor", new List<string>()));
            Floor floor = Floors(host).Single();
            Assert.Equal("门槛板", floor.FloorType.Name);
            // The created floor's "结构" parameter must read 0.
            Assert.Equal(0, floor.LookupParameter("结构").AsInteger());
            // The doorway: the door's width along the wall by the wall's width across it.
            foreach (XYZ corner in new[] { new XYZ(3.5, -0.25, 0), new XYZ(6.5, -0.25, 0), new XYZ(6.5, 0.25, 0), new XYZ(3.5, 0.25, 0) })
                Assert.Equal(2, floor.Profile.Count(c => c.GetEndPoint(0).IsAlmostEqualTo(corner, 1e-9) || c.GetEndPoint(1).IsAlmostEqualTo(corner, 1e-9)));
            // The picked region is deleted once the floor has been made.
            Assert.Null(host.Document().GetElement(new ElementId(40)));
        }

        [Fact]
        public void BeamWallColToFloorMakesNoFloorWithoutWallsOrWithoutTheWallsFloorType()
        {
            // A room bounded by no walls: the warning, and the region is removed.
            var host = Start(Model(WalledRoom("门槛板", walls: false)), 40);
            var messages = new List<string>();
            // Even without walls the command returns Succeeded, and it shows exactly one warning.
            Assert.Equal(Result.Succeeded, Run(host, "CommandBeamWallColToFloor", messages));
            Assert.Equal("当前选中边界没有墙类型", messages.Single());
            Assert.Empty(Floors(host));
            Assert.Null(host.Document().GetElement(new ElementId(40)));

            // Walls whose type names a floor type that the model lacks make no floor.
            host = Start(Model(WalledRoom("无此类型")), 40);
            // The walls exist here, but their type names "无此类型", which matches no floor type in
            // the model.
            Assert.Equal(Result.Succeeded, Run(host, "CommandBeamWallColToFloor", new List<string>()));
            Assert.Empty(Floors(host));
        }

        [Fact]
        public void DrawLineFloorFormListsTheFloorTypesAndLevelsAndClosesOnlyWithAWholeOffset()
        {
            var host = Start(Model(""));
            bool stayedOpen = false;
            // The tool forms read the application that a command sets, as the commands that open them do.
            JALNENIA.BIM.RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            // The form reads the floor types and levels from the document given to its
            // constructor.
            using (var form = new DrawLineFloorForm(host.UIApplication.ActiveUIDocument))
            {
                // The answer is registered before ShowDialog, because ShowDialog blocks until the
                // form closes; AddIns runs the answer once the form shows.
                AddIns.Answer<DrawLineFloorForm>(f =>
                {
                    var fields = typeof(DrawLineFloorForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                    var offset = (TextBox)fields.Single(x => x.Name == "txtOffset").GetValue(f);
                    var ok = (Button)fields.Single(x => x.Name == "btnOK").GetValue(f);
                    // "abc" is not a number, so OK must leave DialogResult at None and keep the
                    // form open.
                    offset.Text = "abc";
                    ok.PerformClick();
                    stayedOpen = f.DialogResult == DialogResult.None;
                    offset.Text = "300";
                    // A whole number is accepted, so this click closes the form with OK.
                    ok.PerformClick();
                });
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.True(stayedOpen);
                Assert.Equal("常规 - 150mm", form.FloorType);
                Assert.Equal("Level 1", form.FloorLevel);
                // The offset is read back as the number typed, 300.
                Assert.Equal(300, form.FloorOffset);
                Assert.False(form.IsCreateStructural);
            }
        }

        [Fact]
        public void DrawFloorFormListsTheLayeredFloorTypesAndTheLevelsAboveTheViewAndChecksTheOffset()
        {
            var host = Start(Model(""));
            bool refused = false;
            // The tool forms read the application that a command sets, as the commands that open them do.
            JALNENIA.BIM.RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            // The second argument is passed to the form as a string and is not checked afterwards.
            using (var form = new DrawFloorForm(host.UIApplication.ActiveUIDocument, "绘制楼板"))
            {
                AddIns.Answer<DrawFloorForm>(f =>
                {
                    var fields = typeof(DrawFloorForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                    ((TextBox)fields.Single(x => x.Name == "txtOffset").GetValue(f)).Text = "-5";
                    ((Button)fields.Single(x => x.Name == "btnOK").GetValue(f)).PerformClick();
                    // The refused value shows up as an error on the form's Validator.
                    refused = f.Validator.HasError;
                    // The refused OK leaves the form open, so the answer has to close it.
                    f.Close();
                });
                form.ShowDialog();
                // The form reports the type with a leading ':' and, as its level, Level 2, the
                // level above the view's Level 1.
                Assert.Equal(":常规 - 150mm", form.FloorType);
                Assert.Equal("Level 2", form.FloorLevel);
                Assert.True(refused);
            }
        }
    }
}
