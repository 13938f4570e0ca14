/*
 * Drives the toolbox's wall commands, wall forms and curve helpers against small models written as
 * XML into a fresh temporary folder and loaded by the test host. Most tests build the model text
 * with Model and Wall, and start the host through Start, which also fills the pick queue and gives
 * the toolbox singleton the host's UI application. They then run commands by name and read the
 * resulting document through All. Forms that open during a command are answered by WinForms timers
 * armed before the command runs, either through Answer or inline. Field and Call reach private
 * fields and methods by reflection so the tests can set controls and call helpers directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Tool;
using JALNENIA.BIM.RevitToolBox;
using JALNENIA.BIMPLAT.GeometryMath2D;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's walls (split, chamfer, fillet, unfold, cut), the screens for walls from grids and grids
    /// from walls, and the curve and wall helpers beneath them.</summary>
    public class WallTests
    {
        /// <summary>A model in a new folder: levels 1 (0 ft) and 2 (10 ft), a wall type (200), a grid type (300) and the given elements.</summary>
        static string Model(string elements)
        {
            // A new GUID-named folder per call keeps each model file apart, so tests that run one
            // after another never load each other's models.
            string dir = Path.Combine(Path.GetTempPath(), "t4-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Walls.xml");
            // The wall, level and type ids written here (100, 101, 200, 300) are the ones Wall and
            // the tests refer to, so they must stay in step.
            File.WriteAllText(path, "<model title=\"Walls\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"200\" class=\"WallType\" name=\"Generic - 200mm\"/><element id=\"300\" class=\"GridType\" name=\"6.5mm Bubble\"/>" +
                elements + "</model>");
            return path;
        }

        /// <summary>
        /// Each wall sits on level 100 with type 200 and lies flat at z 0; Wall(10, 0, 0, 20, 0),
        /// for example, gives wall 10 along x from 0 to 20.
        /// </summary>
        static string Wall(int id, double x0, double y0, double x1, double y1) =>
            "<element id=\"" + id + "\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"200\"><curve kind=\"line\" x0=\"" + x0 +
            "\" y0=\"" + y0 + "\" z0=\"0\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"0\"/></element>";

        static Host Start(string model, params int[] picks)
        {
            // Clearing first keeps picks left over from an earlier test out of this one.
            PickQueue.Clear();
            foreach (int id in picks) PickQueue.Enqueue(new ElementId(id));
            // EnqueueDone is queued only after at least one pick, so a call with no picks leaves
            // the queue empty.
            if (picks.Length > 0) PickQueue.EnqueueDone();
            Host host = AddIns.Start(model);
            // This static is set after the host starts, because it needs host.UIApplication, and
            // before any Run, so the toolbox code sees the current host.
            SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            return host;
        }

        /// <summary>
        /// The list keeps the collector's order, and tests such as the chamfer one and the Skip(1)
        /// in the wall manager test depend on that order.
        /// </summary>
        static List<T> All<T>(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        /// <summary>
        /// GetField with NonPublic | Instance looks only at the owner's own runtime type, so the
        /// name must match a non-public instance field declared there.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Takes the first method whose name and parameter count match and whose every parameter
        /// type accepts the argument given; a null argument matches any parameter, and owner is
        /// null for static methods.
        /// </summary>
        static object Call(Type type, object owner, string name, params object[] args) =>
            type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length &&
                            m.GetParameters().Select(p => p.ParameterType).Zip(args, (p, a) => a == null || p.IsInstanceOfType(a)).All(ok => ok))
                .Invoke(owner, args);

        /// <summary>Answers the form of that title once it shows (a person at the screen); returns its text.</summary>
        static Func<string> Answer(string title, Action<Form> action, int interval = 50)
        {
            // text stays null until the form is seen, or if the form has no msgbox_text field, so
            // callers read it only after the step that shows the form.
            string text = null;
            // The Windows Forms timer ticks on the UI thread, so the handler can look at open
            // forms and click their buttons while a command or message box is showing.
            var timer = new Timer { Interval = interval };
            timer.Tick += (s, e) =>
            {
                // The title must match exactly; the empty title used in the label check matches
                // any visible form without a title.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == title);
                if (form == null) return;
                // Stopping and disposing before the action means the form is answered once, even
                // if the action opens another loop that would let the timer tick again.
                timer.Stop();
                timer.Dispose();
                text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                action(form);
            };
            timer.Start();
            return () => text;
        }

        static void Click(Form form, string text) =>
            form.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();

        [Fact]
        public void SplitWallAsksWhatToDoAndCancelCancels()
        {
            var host = Start(Model(Wall(10, 0, 0, 20, 0)));
            bool asked = false;
            // The answer is armed before Run so it is waiting when the form shows; clicking the
            // split button lets the first run succeed.
            Answer("开洞信息管理", f => { asked = true; Click(f, "拆分开洞信息"); });
            Assert.Equal(Result.Succeeded, host.Run("CommandSplitWall"));
            Assert.True(asked);

            // A new answer is needed for the second run, since each Answer handles one form; after
            // both runs the model still holds its one wall.
            Answer("开洞信息管理", f => Click(f, "Cancel"));
            Assert.Equal(Result.Cancelled, host.Run("CommandSplitWall"));
            Assert.Single(All<Wall>(host.Document()));
        }

        [Fact]
        public void ChamferAndFilletRunOnTheModelAndLeaveItsWallsAsTheyAre()
        {
            // The two walls meet at (20, 0), giving one corner for the chamfer and fillet
            // commands.
            var host = Start(Model(Wall(10, 0, 0, 20, 0) + Wall(11, 20, 0, 20, 10)));
            Assert.Equal(Result.Succeeded, host.Run("CommandWallBeveling"));
            Assert.Equal(Result.Succeeded, host.Run("CommandWallRounding"));
            Assert.Equal(new[] { 10, 11 }, All<Wall>(host.Document()).Select(w => w.Id.IntegerValue));
        }

        [Fact]
        public void UnfoldTakesThePickedWallsAndACancelledPickStillSucceeds()
        {
            // The queue holds walls 10 and 11 and then 100, which is level 1, not a wall.
            var host = Start(Model(Wall(10, 0, 0, 20, 0) + Wall(11, 20, 0, 20, 10)), 10, 11, 100);
            Assert.Equal(Result.Succeeded, host.Run("CommandWallUnfold"));
            // The first run uses up all three picks, so the second run starts with an empty queue.
            Assert.Equal(0, PickQueue.Count);
            Assert.Equal(Result.Succeeded, host.Run("CommandWallUnfold"));
            Assert.Equal(2, All<Wall>(host.Document()).Count);

            // The filter takes walls only.
            var filter = new WallFilter();
            // Element 10 is a wall and element 100 is level 1.
            Assert.True(filter.AllowElement(host.Document().GetElement(new ElementId(10))));
            Assert.False(filter.AllowElement(host.Document().GetElement(new ElementId(100))));
        }

        [Fact]
        public void WallCutTakesOutThePieceBetweenTwoPointsInTheModeChosenOnTheForm()
        {
            // Wall 10 is queued as the picked wall; the picks file below adds the two points.
            var host = Start(Model(Wall(10, 0, 0, 20, 0)), 10);
            // The second button of the open form is the two-point cut, clicked once the walls are picked, while the first
            // point is (the picks file's wait).
            string picks = Path.GetTempFileName();
            // The points fall at x 12 and x 5, one on each side of the wall, so the cut should
            // take out x 5 to 12 and leave pieces 0 to 5 and 12 to 20.
            File.WriteAllText(picks, "wait 1000\npoint 12 1 0\npoint 5 -1 0\n");
            PickQueue.Load(picks);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The timer waits for a WallCutForm whose WallList is set, the state the form is
                // in once the walls are picked, before it clicks.
                var form = Application.OpenForms.OfType<JALNENIA.BIM.RevitToolBox.WallCut.WallCutForm>().FirstOrDefault(f => f.WallList != null);
                if (form == null) return;
                timer.Stop();
                // The indexer picks the second button of the form's only ImageListButton.
                form.Controls.OfType<JALNENIA.BIM.RevitToolBox.ImageListButton>().Single()[1].PerformClick();
            };
            timer.Start();
            try
            {
                Assert.Equal(Result.Succeeded, host.Run("CommandWallCut"));
                var lines = All<Wall>(host.Document()).Select(w => (Line)((LocationCurve)w.Location).Curve)
                    .Select(l => new[] { l.GetEndPoint(0).X, l.GetEndPoint(1).X }).OrderBy(x => x[0]).ToList();
                Assert.Equal(new[] { new[] { 0.0, 5.0 }, new[] { 12.0, 20.0 } }, lines);
            }
            finally
            {
                // Any form with this title still open is closed even if an assertion failed, so it
                // cannot catch a later test's timer.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Text == "墙切割").ToList()) form.Close();
            }
        }

        [Fact]
        public void SplitWallWindowTellsWhetherAnyLevelIsChosen()
        {
            // An empty element list still gives the two levels and the two types from Model.
            var host = Start(Model(""));
            var levels = All<Level>(host.Document());
            var modalLess = new RevitModalLessEvent();
            var form = new SplitWallFrm(levels) { RvtModalLessEvent = modalLess };
            form.Show();
            // The form starts with every level chosen.
            Assert.Equal(levels, form.SelectedLevels);
            Click(form, "全不选");
            Assert.Empty(form.SelectedLevels);
            Click(form, "全选");
            Assert.Equal(2, form.SelectedLevels.Count);
            // Confirming with levels chosen sets SplitWallTag on the shared event object.
            Click(form, "确认");
            Assert.True(modalLess.SplitWallTag);

            form = new SplitWallFrm(levels) { RvtModalLessEvent = modalLess };
            form.Show();
            Click(form, "全不选");
            // The same event object is reused, so this also shows that closing with no level
            // chosen turns the tag back to false.
            form.Close();
            Assert.False(modalLess.SplitWallTag);
        }

        [Fact]
        public void WallsFromGridsWindowListsTypesAndLevelsAndKeepsTheTopAboveTheBottom()
        {
            // The extra type 201 has a width of 1 ft, which the form later shows as 304.8 mm.
            var host = Start(Model("<element id=\"201\" class=\"WallType\" name=\"Thick - 1ft\"><param name=\"Width\" bip=\"WALL_ATTR_WIDTH_PARAM\" type=\"Double\" value=\"1\"/></element>"));
            var doc = host.Document();
            var form = new GridBuildWallFrm(All<WallType>(doc), 1, 0, "根据网格线生成墙体", All<Level>(doc));
            form.Show();
            // By default the form takes the first wall type, level 2 as top and level 1 as bottom.
            Assert.Equal("Generic - 200mm", ((WallType)form.OutSideWallType).Name);
            Assert.Equal("Level 2", form.TopWallLevel.Name);
            Assert.Equal("Level 1", form.BottomLevel.Name);

            // A top level under the bottom one is refused with a message, and the last good choice comes back.
            var refused = Answer("错误", f => f.Close());
            // Setting SelectedIndex runs the change handler at once; the message it shows is
            // closed by the armed answer, whose text is then read.
            Field<ComboBox>(form, "cmbTopLevel").SelectedIndex = 0;
            Assert.Equal("顶部墙标高大于底部墙标高，请重新定义顶部墙标高！", refused());
            Assert.Equal("Level 2", form.TopWallLevel.Name);

            // Choosing the other outer wall type shows its width in millimetres.
            Field<ComboBox>(form, "cmbOutWall").SelectedIndex = 1;
            // 1 ft times 304.8 gives the 304.8 shown in the width box.
            Assert.Equal("304.8", Field<TextBox>(form, "txtOutWallWidth").Text);

            // A top offset that takes the top under the bottom is refused when the box is left, and the last good offset comes back.
            var topOffset = Field<TextBox>(form, "tbTopOffset");
            // Calling OnValidated raises Validated on the box, as leaving it would.
            Action leave = () => typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(topOffset, new object[] { EventArgs.Empty });
            topOffset.Text = "500";
            // 500 passes the check and becomes the last good offset that comes back after the
            // refused one.
            leave();
            // The earlier answer has already stopped, so a new one is armed for the second
            // message.
            refused = Answer("错误", f => f.Close());
            topOffset.Text = "-4000";
            leave();
            Assert.Equal("墙顶部标高已超过对应墙标高，须重新设置!", refused());
            Assert.Equal("500", topOffset.Text);
            form.Close();
        }

        [Fact]
        public void GridsFromWallsWindowOffersTheGridTypesAndTheLabelOrder()
        {
            var host = Start(Model("<element id=\"301\" class=\"GridType\" name=\"Circle Head\"/>"));
            // The horizontal label is given as " 1 " and comes back trimmed as "1"; "1" and "B"
            // are the labels already taken.
            var form = new WallToGridForm(" 1 ", "A", new List<string> { "1", "B" });
            form.SetGridType(host.Document());
            form.Show();
            Assert.Equal("1", form.HorGridLab);
            Assert.Equal("A", form.VerGridLab);
            // The grid types are listed in model order, and the first one is the default choice.
            Assert.Equal(new[] { "6.5mm Bubble", "Circle Head" }, Field<ComboBox>(form, "autoCMBGridType").Items.Cast<GridType>().Select(t => t.Name));
            Assert.Equal("6.5mm Bubble", form.GridType.Name);
            Assert.Equal(2, Field<ComboBox>(form, "cmbUpDown").Items.Count);
            Field<ComboBox>(form, "cmbLeftRight").SelectedIndex = 0;
            Assert.True(form.IsLeftRight);
            Field<ComboBox>(form, "cmbUpDown").SelectedIndex = 1;
            Assert.False(form.IsDownUp);

            // A label already in use is refused with a message.
            var told = Answer("", f => f.Close());
            // "1" is among the labels passed to the constructor, so the check fails and shows the
            // message.
            Assert.False((bool)Call(typeof(WallToGridForm), form, "CheckLevelNameAlreadyExit"));
            Assert.Equal("您输入的横轴网 1 已经存在，请确认！", told());
            // "2" is not among the taken labels, so the check passes.
            Field<WaterMarkTextBox>(form, "txtHorLable").Text = "2";
            Assert.True((bool)Call(typeof(WallToGridForm), form, "CheckLevelNameAlreadyExit"));
            form.Close();
        }

        [Fact]
        public void CurveHelperSplitsBothCurvesAtThePlaneThroughTheCommonPoint()
        {
            var doc = Start(Model("")).Document();
            Curve down = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            Curve up = Line.CreateBound(new XYZ(0, 2, 0), new XYZ(10, 2, 0));
            // down runs along y 0 and up along y 2; the cutting plane goes through (4, 1, 0), so
            // both are cut at x 4.
            Curve[] pieces = CurveHelper.UpDateCurvesByInter(down, up, new XYZ(0, 0, 0), new XYZ(10, 2, 0), null, null, new XYZ(4, 1, 0), doc);
            // The fold point at the start keeps the piece after the cut, else the piece before it.
            Assert.True(pieces[0].GetEndPoint(0).IsAlmostEqualTo(new XYZ(4, 0, 0)));
            Assert.True(pieces[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, 0, 0)));
            Assert.True(pieces[1].GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 2, 0)));
            Assert.True(pieces[1].GetEndPoint(1).IsAlmostEqualTo(new XYZ(4, 2, 0)));
            // With the fold points at the far ends, down keeps 0 to 4 and up keeps 4 to 10.
            pieces = CurveHelper.UpDateCurvesByInter(down, up, new XYZ(10, 0, 0), new XYZ(0, 2, 0), null, null, new XYZ(4, 1, 0), doc);
            Assert.True(pieces[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(4, 0, 0)));
            Assert.True(pieces[1].GetEndPoint(0).IsAlmostEqualTo(new XYZ(4, 2, 0)));

            // A curve that the plane does not cross comes back whole.
            pieces = CurveHelper.UpDateCurvesByInter(down, up, new XYZ(0, 0, 0), new XYZ(0, 2, 0), null, null, new XYZ(20, 1, 0), doc);
            Assert.Same(down, pieces[0]);
            Assert.Same(up, pieces[1]);

            // An arc is cut on its own circle.
            Arc arc = Arc.Create(XYZ.Zero, 5, 0, Math.PI, XYZ.BasisX, XYZ.BasisY);
            // The half circle of radius 5 runs from (5, 0, 0) to (-5, 0, 0); the piece ends at its
            // top, (0, 5, 0), and is still an Arc.
            Curve[] arcPieces = CurveHelper.UpDateCurvesByInter(arc, arc, new XYZ(1, 1, 1), new XYZ(1, 1, 1), null, null, XYZ.Zero, doc);
            Assert.True(arcPieces[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(0, 5, 0)));
            Assert.IsType<Arc>(arcPieces[0]);

            // An arc rebuilt from its end to a point on it stays on its circle.
            XYZ onArc = new XYZ(5 * Math.Cos(Math.PI / 6), 2.5, 0);
            Curve first = Arc.Create(XYZ.Zero, 5, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY), second = Line.CreateBound(onArc, new XYZ(9, 0, 0));
            // Both curves are passed by ref because the helper may replace either of them.
            CurveHelper.UpDateCurves(ref first, ref second, new XYZ(0, 5, 0), onArc, doc);
            Assert.True(((Arc)first).Center.IsAlmostEqualTo(XYZ.Zero, 1e-6) && Math.Abs(((Arc)first).Radius - 5) < 1e-6);
            Assert.True(first.GetEndPoint(1).IsAlmostEqualTo(onArc, 1e-6));

            // An arc moved to a height keeps its ends and its circle there, not a full circle.
            Arc high = CurveHelper.ReNewArc(Arc.Create(XYZ.Zero, 5, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY), doc, 3);
            Assert.True(high.GetEndPoint(0).IsAlmostEqualTo(new XYZ(5, 0, 3), 1e-6) && high.GetEndPoint(1).IsAlmostEqualTo(new XYZ(0, 5, 3), 1e-6));
            Assert.True(high.Center.IsAlmostEqualTo(new XYZ(0, 0, 3), 1e-6));
        }

        [Fact]
        public void CurveHelperTrimsLinesToTheirIntersectionAndOrdersAChain()
        {
            var first = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4, 0, 0));
            var second = Line.CreateBound(new XYZ(6, -1, 0), new XYZ(6, 1, 0));
            // first ends at x 4 and second crosses y 0 at x 6; the result runs from the crossing
            // (6, 0, 0) back to first's start at the origin.
            var trimmed = (Curve)Call(typeof(CurveHelper), null, "UpDateCurveByIntersection", first, second);
            Assert.True(trimmed.GetEndPoint(0).IsAlmostEqualTo(new XYZ(6, 0, 0)));
            Assert.True(trimmed.GetEndPoint(1).IsAlmostEqualTo(XYZ.Zero));
            // A parallel line at y 1 never crosses first, so first comes back as the same
            // instance.
            Assert.Same(first, Call(typeof(CurveHelper), null, "UpDateCurveByIntersection", first, Line.CreateBound(new XYZ(0, 1, 0), new XYZ(4, 1, 0))));

            // Two unit circles 1 apart cross at x = 0.5; the arc then runs from there to its far end.
            var a = Arc.Create(XYZ.Zero, 1, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY);
            var b = Arc.Create(new XYZ(1, 0, 0), 1, Math.PI / 2, Math.PI, XYZ.BasisX, XYZ.BasisY);
            var arc = (Curve)Call(typeof(CurveHelper), null, "UpDateCurveByIntersection", a, b);
            Assert.True(arc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0.5, Math.Sqrt(0.75), 0)));
            // (1, 0, 0) is a's start point, since a begins at angle 0 on the unit circle.
            Assert.True(arc.GetEndPoint(1).IsAlmostEqualTo(new XYZ(1, 0, 0)));

            // The chain starts at the first curve's start and goes on from where it ends; a curve ending there is turned round.
            var doc = Start(Model("")).Document();
            // The third line, given as 10 to 5, is turned round to 5 to 10 so it follows 0 to 5
            // and leads into 10 to 15.
            var chain = CurveHelper.SortCurves(new List<Curve> { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(5, 0, 0)), Line.CreateBound(new XYZ(10, 0, 0), new XYZ(15, 0, 0)), Line.CreateBound(new XYZ(10, 0, 0), new XYZ(5, 0, 0)) }, doc);
            Assert.Equal(new[] { "0-5", "5-10", "10-15" }, chain.Select(c => c.GetEndPoint(0).X + "-" + c.GetEndPoint(1).X));
            // A curve that the chain does not reach makes it null.
            Assert.Null(CurveHelper.SortCurves(new List<Curve> { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(5, 0, 0)), Line.CreateBound(new XYZ(20, 0, 0), new XYZ(25, 0, 0)) }, doc));
            // A 3 by 4 step gives a length of 5.
            Assert.Equal(5, CurveHelper.GetLength(0, 0, 3, 4));
            // With offset 1 the result starts at (4, -1, 0): first's end point moved 1 down in y.
            Curve offset = first.ReverseCurve(doc, 1);
            Assert.True(offset.GetEndPoint(0).IsAlmostEqualTo(new XYZ(4, -1, 0)));

            var curves = new CurveArray();
            curves.Append(first);
            curves.Append(second);
            // Removing first moves second to index 0 and leaves one item.
            curves.Remove(first);
            Assert.Same(second, curves.get_Item(0));
            Assert.Equal(1, curves.Size);
        }

        [Fact]
        public void WallManagerSplitsCrossingCurvesAndBuildsWallsAtTheOffsets()
        {
            // This document is loaded straight from the file without starting the host.
            var doc = Document.Load(Model(Wall(10, 0, 0, 10, 0)));
            var horizontal = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            // The list holds the horizontal line first and the two crossing lines at x 2 and x 7.
            var verticals = new List<Curve> { horizontal, Line.CreateBound(new XYZ(2, -1, 0), new XYZ(2, 1, 0)), Line.CreateBound(new XYZ(7, -1, 0), new XYZ(7, 1, 0)) };
            var segments = DrawWallManagent.CreateSegmentsForLineToFloor(doc, verticals);
            var segment = Assert.Single(segments);
            // Only the piece between the two crossings is kept; the ends from 0 to 2 and 7 to 10
            // are dropped.
            Assert.True(segment.GetEndPoint(0).IsAlmostEqualTo(new XYZ(2, 0, 0)) && segment.GetEndPoint(1).IsAlmostEqualTo(new XYZ(7, 0, 0)));

            // An arc is cut by angle from its start, in turning order.
            var arc = Arc.Create(XYZ.Zero, 5, 0, Math.PI, XYZ.BasisX, XYZ.BasisY);
            // The points are given from (-5, 0) to (5, 0), the reverse of the arc's direction, yet
            // the first piece still ends at its top.
            var arcs = DrawWallManagent.CreateSegmentsByPoints(doc, arc, new List<XYZ> { new XYZ(-5, 0, 0), new XYZ(0, 5, 0), new XYZ(5, 0, 0) });
            Assert.Equal(2, arcs.Count);
            Assert.True(arcs[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(0, 5, 0)));

            // Lines become one 2-D segment each; an arc becomes chords of 0.2 (at most 30), and a last chord to its end.
            var bound = DrawWallManagent.GetBoundSegments(new List<Curve> { horizontal, arc });
            // The arc is about 15.7 long (5π), which at 0.2 would need 78 chords, so the 30 cap
            // applies; with the one line and the last chord that makes 32.
            Assert.Equal(1 + 30 + 1, bound.Count);
            Assert.True(Math.Abs(bound.Last().EndPoint.X + 5) < 1e-9 && Math.Abs(bound.Last().EndPoint.Y) < 1e-9);
            Assert.Equal(10, bound[0].EndPoint.X);
            // A 2-D segment 3048 long, the 10 ft line in millimetres, matches horizontal even
            // given end to start and returns that same instance; a segment of length 1 matches
            // nothing.
            Assert.Same(horizontal, DrawWallManagent.GetRvtCurve(doc, new CSegment2D(new CPoint2D(3048, 0), new CPoint2D(0, 0)), new List<Curve> { horizontal }, 0));
            Assert.Null(DrawWallManagent.GetRvtCurve(doc, new CSegment2D(new CPoint2D(1, 0), new CPoint2D(0, 0)), new List<Curve> { horizontal }, 0));

            var walls = All<Wall>(doc);
            Assert.True(DrawWallManagent.IsHaveWall(doc, walls, horizontal));
            // Wall 10 runs along horizontal from 0 to 10; the same line reversed is not treated as
            // having a wall.
            Assert.False(DrawWallManagent.IsHaveWall(doc, walls, horizontal.CreateReversed()));
            Assert.True(DrawWallManagent.IsClosedShape(new List<XYZ> { XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.Zero }));
            // Here the first point comes back only at the third place, not at the end, so the
            // shape does not count as closed.
            Assert.False(DrawWallManagent.IsClosedShape(new List<XYZ> { XYZ.Zero, XYZ.BasisX, XYZ.Zero, XYZ.BasisY }));

            using (var t = new Transaction(doc, "walls"))
            {
                t.Start();
                var level = doc.GetElement(new ElementId(100)) as Level;
                var type = doc.GetElement(new ElementId(200)) as WallType;
                // In millimetres 3048, -304.8 and 609.6 are 10 ft, -1 ft and 2 ft, which the
                // checks below read back in feet; true gives a bearing wall.
                DrawWallManagent.CreateOutWall(doc, new List<Curve> { verticals[1] }, type, level, null, walls, 3048, 0, -304.8, 609.6, true);
                // false gives the inner wall a non-bearing usage.
                DrawWallManagent.CreateIneWall(doc, new List<Curve> { verticals[2] }, type, level, null, walls, 3048, 0, 0, false);
                t.Commit();
            }
            // Skip(1) leaves out wall 10 from the model, which the collector returns first.
            var made = All<Wall>(doc).Skip(1).ToList();
            Assert.Equal(2, made.Count);
            // Nine decimal places allow for the rounding of the millimetre to feet conversion.
            Assert.Equal(10, made[0].get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble(), 9);
            Assert.Equal(2, made[0].get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble(), 9);
            Assert.Equal(-1, made[0].get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), 9);
            Assert.Equal((int)Autodesk.Revit.DB.Structure.StructuralWallUsage.Bearing, made[0].get_Parameter(BuiltInParameter.WALL_STRUCTURAL_USAGE_PARAM).AsInteger());
            Assert.Equal((int)Autodesk.Revit.DB.Structure.StructuralWallUsage.Nonbearing, made[1].get_Parameter(BuiltInParameter.WALL_STRUCTURAL_USAGE_PARAM).AsInteger());
        }

        [Fact]
        public void FilletMidPointLiesBetweenTheCornerAndTheSecondWallOnlyUnderARightAngle()
        {
            // The command is created directly, with no host, so its private helper can be called.
            var command = new CommandWallRounding();
            var second = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 4, 0));
            var corner = new XYZ(4, 0, 0);
            // With the corner at (4, 0, 0), direction (1, 1, 0) and the second wall along x 0, the
            // mid point is (2, 1, 0).
            var mid = (XYZ)Call(typeof(CommandWallRounding), command, "GetArcMidPoint", corner, new XYZ(1, 1, 0), new XYZ(0, 0, 0), second);
            Assert.True(mid.IsAlmostEqualTo(new XYZ(2, 1, 0)));
            mid = (XYZ)Call(typeof(CommandWallRounding), command, "GetArcMidPoint", corner, new XYZ(-1, 0, 0), new XYZ(0, 0, 0), second);
            // With direction (-1, 0, 0) the helper returns the corner itself, the same instance.
            Assert.Same(corner, mid);
        }
    }
}
