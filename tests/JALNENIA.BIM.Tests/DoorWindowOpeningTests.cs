using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitToolBox;
using RevitHost;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's doors, windows and openings.</summary>
    public class DoorWindowOpeningTests
    {
        /// <summary>Level 1 with its plan (3); a wall (11) along X from 0 to 20 ft; door 21 and window 23 in it; and the given elements.</summary>
        static string Model(string elements = "", int activeView = 3)
        {
            string dir = Path.Combine(Path.GetTempPath(), "t8-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "DoorWin.xml");
            File.WriteAllText(path, "<model title=\"DoorWin\" activeView=\"" + activeView + "\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" +
                "<element id=\"11\" class=\"Wall\" category=\"OST_Walls\" level=\"100\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"20\" y1=\"0\" z1=\"0\"/></element>" +
                "<element id=\"18\" class=\"Family\" name=\"单扇门\" category=\"OST_Doors\"/>" +
                "<element id=\"19\" class=\"FamilySymbol\" name=\"M0921\" category=\"OST_Doors\" familyId=\"18\"/>" +
                "<element id=\"21\" class=\"FamilyInstance\" name=\"M0921\" category=\"OST_Doors\" type=\"19\" host=\"11\" level=\"100\"><point x=\"5\" y=\"0\" z=\"0\"/></element>" +
                "<element id=\"20\" class=\"Family\" name=\"推拉窗\" category=\"OST_Windows\"/>" +
                "<element id=\"22\" class=\"FamilySymbol\" name=\"C1515\" category=\"OST_Windows\" familyId=\"20\"/>" +
                "<element id=\"23\" class=\"FamilyInstance\" name=\"C1515\" category=\"OST_Windows\" type=\"22\" host=\"11\" level=\"100\"><point x=\"12\" y=\"0\" z=\"3\"/></element>" +
                elements + "</model>");
            return path;
        }

        /// <summary>The form's control of that name.</summary>
        static T Control<T>(Form form, string name) where T : System.Windows.Forms.Control => (T)form.Controls.Find(name, true).Single();

        static FamilyInstance Instance(Host host, int id) => (FamilyInstance)host.Document().GetElement(new ElementId(id));

        [Fact]
        public void FlipTurnsTheSelectedDoorsAndWindowsAsCheckedOrThePickedOnesWithNoSelection()
        {
            // The door and the window are selected (the wall too, which is no door or window): in/out is checked.
            var host = AddIns.Start(Model());
            host.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { 11, 21, 23 }.Select(id => new ElementId(id)).ToList());
            AddIns.Answer<DoorWinModifyForm>(f =>
            {
                var face = Control<CheckBox>(f, "chb_FaceFlip");
                face.Checked = true;
                Assert.Equal("内外翻转√", face.Text);
                f.Close();
            });
            Assert.Equal(Result.Succeeded, host.Run("CommandModifyDoorOrWinFlip"));
            Assert.True(Instance(host, 21).FacingFlipped && Instance(host, 23).FacingFlipped);
            Assert.False(Instance(host, 21).HandFlipped || Instance(host, 23).HandFlipped);

            // Nothing selected: the user picks the door; left/right is checked.
            host = AddIns.Start(Model());
            PickQueue.Enqueue(new ElementId(21));
            PickQueue.EnqueueDone();
            AddIns.Answer<DoorWinModifyForm>(f =>
            {
                var hand = Control<CheckBox>(f, "chb_HandFlip");
                hand.Checked = true;
                hand.Checked = false;
                Assert.Equal("左右翻转", hand.Text);
                hand.Checked = true;
                f.Close();
            });
            Assert.Equal(Result.Succeeded, host.Run("CommandModifyDoorOrWinFlip"));
            Assert.True(Instance(host, 21).HandFlipped);
            Assert.False(Instance(host, 21).FacingFlipped || Instance(host, 23).HandFlipped);
        }

        /// <summary>Pipe 30 runs along Y at x 5, z 3 and ends in the wall; structural opening 40 is a square round its end, 41 one away from it.</summary>
        static Host PipeThroughOpening()
        {
            string Square(int id, double x, double z) =>
                "<element id=\"" + id + "\" class=\"Opening\" category=\"OST_StructuralOpening\" level=\"100\">" +
                string.Concat(new[] { (x, z, x + 1, z), (x + 1, z, x + 1, z + 1), (x + 1, z + 1, x, z + 1), (x, z + 1, x, z) }.Select(l =>
                    "<curve kind=\"line\" x0=\"" + l.Item1 + "\" y0=\"0\" z0=\"" + l.Item2 + "\" x1=\"" + l.Item3 + "\" y1=\"0\" z1=\"" + l.Item4 + "\"/>")) + "</element>";
            return AddIns.Start(Model("<element id=\"30\" class=\"Pipe\" category=\"OST_PipeCurves\" level=\"100\">" +
                "<curve kind=\"line\" x0=\"5\" y0=\"-5\" z0=\"3\" x1=\"5\" y1=\"0\" z1=\"3\"/></element>" + Square(40, 4.5, 2.5) + Square(41, 14, 2)));
        }

        /// <summary>The first corner of each opening (40, then 41).</summary>
        static XYZ[] Corners(Host host) =>
            new[] { 40, 41 }.Select(id => ((Opening)host.Document().GetElement(new ElementId(id))).BoundaryCurves.get_Item(0).GetEndPoint(0)).ToArray();

        [Fact]
        public void OpeningsThroughWhichThePipeEndsFollowItsMoveAndWithNoOpeningChosenNothingMoves()
        {
            // Choice 删除 (4) takes every opening of the model; the one round the pipe's end moves with the pipe, 3 ft along X.
            var host = PipeThroughOpening();
            AddIns.Answer<FormOpeningAssocPipe>(f =>
            {
                Control<RadioButton>(f, "radioBtnDel").Checked = true;
                Assert.Equal(4, f.nUserSel);
                f.Close();
            });
            PickQueue.Enqueue(new ElementId(30));
            PickQueue.Enqueue(new XYZ(5, -2, 3));
            PickQueue.Enqueue(new XYZ(8, -2, 3));
            Assert.Equal(Result.Succeeded, host.Run("CommandOpeningAssocPipe"));
            var pipe = ((LocationCurve)host.Document().GetElement(new ElementId(30)).Location).Curve;
            Assert.True(pipe.GetEndPoint(1).IsAlmostEqualTo(new XYZ(8, 0, 3)));
            var corners = Corners(host);
            Assert.True(corners[0].IsAlmostEqualTo(new XYZ(7.5, 0, 2.5)));
            Assert.True(corners[1].IsAlmostEqualTo(new XYZ(14, 0, 2)));

            // Choice 移动 (2) takes the selected openings only: with none selected the command fails and nothing moves.
            host = PipeThroughOpening();
            AddIns.Answer<FormOpeningAssocPipe>(f => f.Close());
            PickQueue.Enqueue(new ElementId(30));
            PickQueue.Enqueue(new XYZ(5, -2, 3));
            PickQueue.Enqueue(new XYZ(8, -2, 3));
            Assert.Equal(Result.Failed, host.Run("CommandOpeningAssocPipe", out string message));
            Assert.Equal("当前模型中没有洞口", message);
            Assert.True(Corners(host)[0].IsAlmostEqualTo(new XYZ(4.5, 0, 2.5)));
            Assert.True(((LocationCurve)host.Document().GetElement(new ElementId(30)).Location).Curve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(5, 0, 3)));
        }

        [Fact]
        public void AnOpeningNamedOBLERODLMovesOnceWithThePipeWhenThePipeIsDeleted()
        {
            // Opening 40, named OBLERO-DL, is a square round the end of pipe 30; two risers (31, 32) also end in it.
            string Riser(int id, double x) =>
                "<element id=\"" + id + "\" class=\"Pipe\" name=\"立管\" category=\"OST_PipeCurves\" level=\"100\">" +
                "<curve kind=\"line\" x0=\"" + x + "\" y0=\"0\" z0=\"3\" x1=\"" + x + "\" y1=\"0\" z1=\"10\"/>" +
                "<param name=\"立管直管段扣减高度\" type=\"Double\" value=\"0\"/></element>";
            var host = AddIns.Start(Model("<element id=\"30\" class=\"Pipe\" category=\"OST_PipeCurves\" level=\"100\">" +
                "<curve kind=\"line\" x0=\"5\" y0=\"-5\" z0=\"3\" x1=\"5\" y1=\"0\" z1=\"3\"/></element>" + Riser(31, 4.8) + Riser(32, 5.2) +
                "<element id=\"40\" class=\"Opening\" name=\"OBLERO-DL\" category=\"OST_StructuralOpening\" level=\"100\">" +
                string.Concat(new[] { (4.5, 2.5, 5.5, 2.5), (5.5, 2.5, 5.5, 3.5), (5.5, 3.5, 4.5, 3.5), (4.5, 3.5, 4.5, 2.5) }.Select(l =>
                    "<curve kind=\"line\" x0=\"" + l.Item1 + "\" y0=\"0\" z0=\"" + l.Item2 + "\" x1=\"" + l.Item3 + "\" y1=\"0\" z1=\"" + l.Item4 + "\"/>")) + "</element>"));
            // Choice 删除管道 (3); the pipe moves 3 ft along X, and the opening with it, once.
            AddIns.Answer<FormOpeningAssocPipe>(f =>
            {
                Control<RadioButton>(f, "radioBtnDelPipe").Checked = true;
                Assert.Equal(3, f.nUserSel);
                f.Close();
            });
            PickQueue.Enqueue(new ElementId(30));
            PickQueue.Enqueue(new XYZ(5, -2, 3));
            PickQueue.Enqueue(new XYZ(8, -2, 3));
            Assert.Equal(Result.Succeeded, host.Run("CommandOpeningAssocPipe"));
            var opening = (Opening)host.Document().GetElement(new ElementId(40));
            Assert.True(opening.BoundaryCurves.get_Item(0).GetEndPoint(0).IsAlmostEqualTo(new XYZ(7.5, 0, 2.5)));
        }

        [Fact]
        public void LegendDetailsAreMadeOnlyInALegendViewAsThePromptSaysAndNeedTheFamiliesGeometry()
        {
            // Legend view 5 holds the generic annotation 50.
            string legend = "<element id=\"5\" class=\"View\" name=\"图例 1\" viewType=\"Legend\"/>" +
                            "<element id=\"50\" class=\"FamilyInstance\" category=\"OST_GenericAnnotation\" view=\"5\"><point x=\"0\" y=\"0\" z=\"0\"/></element>";
            int Views(Host h) => new FilteredElementCollector(h.Document()).OfClass(typeof(Autodesk.Revit.DB.View)).GetElementCount();

            // In a plan nothing is asked and nothing made.
            var host = AddIns.Start(Model(legend));
            Assert.Equal(Result.Succeeded, host.Run("CommandDoorWindDetailDrawing"));
            Assert.Equal(2, Views(host));

            // In the legend, cancelling the prompt makes nothing.
            host = AddIns.Start(Model(legend, 5));
            AddIns.Answer<PromptForm>(f => Control<Button>(f, "btnCancel").PerformClick());
            Assert.Equal(Result.Succeeded, host.Run("CommandDoorWindDetailDrawing"));
            Assert.Equal(2, Views(host));
            Assert.NotNull(host.Document().GetElement(new ElementId(50)));

            // By selection (the first choice): the window and the door are picked; the legend components are measured on the
            // family's solids, which only Revit's kernel makes: the stand-in's family instances have no geometry (null), so here
            // the command fails there and its changes roll back.
            host = AddIns.Start(Model(legend, 5));
            AddIns.Answer<PromptForm>(f =>
            {
                Assert.Equal(0, f.RdbType);
                Control<RadioButton>(f, "rdbDocument").Checked = true;
                Assert.Equal(1, f.RdbType);
                Control<RadioButton>(f, "rdbSelect").Checked = true;
                Control<Button>(f, "btnOK").PerformClick();
            });
            PickQueue.Enqueue(new ElementId(23));
            PickQueue.Enqueue(new ElementId(21));
            Assert.Equal(Result.Failed, host.Run("CommandDoorWindDetailDrawing", out string message));
            Assert.Equal(0, PickQueue.Count);
            Assert.Equal(2, Views(host));
            Assert.NotNull(host.Document().GetElement(new ElementId(50)));
        }

        /// <summary>Answers the open drawing window at once (a 1 ms timer, so that it is due when the command's first pick waits).</summary>
        static void AnswerDrawing(Action<DrawDoorWindowForm> action)
        {
            var timer = new Timer { Interval = 1 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<DrawDoorWindowForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        static XYZ[] Placed(Host host) =>
            new FilteredElementCollector(host.Document()).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.Id.IntegerValue > 23).Select(f => ((LocationPoint)f.Location).Point).ToArray();

        [Fact]
        public void DoorsAndWindowsArePlacedOnTheClickedWallsAsTheWindowSays()
        {
            // The window type is chosen while the picks file waits; clicking the wall in order places it at the click, 900 mm up; a
            // second click with a distance of 1524 mm places it that far from the nearer end of the wall.
            var host = AddIns.Start(Model());
            AddIns.Answer<DrawDoorWindowForm>(f =>
            {
                Control<RadioButton>(f, "radioWin").Checked = true;
                Assert.Equal("窗编号标记:", Control<Label>(f, "labTag").Text);
                Assert.Equal(4, f.Dingwei);
                Control<TextBox>(f, "textBoxBotHeight").Text = "900";
            });
            string picks = Path.GetTempFileName();
            File.WriteAllText(picks, "wait 500\nelement 11 8 0.3 0\n");
            PickQueue.Load(picks);
            Assert.Equal(Result.Succeeded, host.Run("CommandDrawDoorWindows"));
            var placed = Placed(host);
            Assert.Single(placed);
            Assert.True(placed[0].IsAlmostEqualTo(new XYZ(8, 0, 900 / 304.8)));
            var window = new FilteredElementCollector(host.Document()).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Last();
            Assert.Equal(22, window.Symbol.Id.IntegerValue);
            Assert.Equal(11, window.Host.Id.IntegerValue);

            host = AddIns.Start(Model());
            AnswerDrawing(f =>
            {
                Control<RadioButton>(f, "radioWin").Checked = true;
                Control<RadioButton>(f, "radioDoor").Checked = true;
                Control<TextBox>(f, "txtDist").Text = "1524";
            });
            PickQueue.Enqueue(new ElementId(11), new XYZ(17, 0, 0));
            Assert.Equal(Result.Succeeded, host.Run("CommandDrawDoorWindows"));
            Assert.True(Placed(host).Single().IsAlmostEqualTo(new XYZ(15, 0, 0)));

            // Splitting the wall: three doors at its quarters.
            host = AddIns.Start(Model());
            AnswerDrawing(f =>
            {
                Control<RadioButton>(f, "radioWin").Checked = true;
                Control<RadioButton>(f, "radioDoor").Checked = true;
                Control<RadioButton>(f, "radioBtnWallFen").Checked = true;
                Assert.Equal(-1, f.Dingwei);
                Control<TextBox>(f, "txtNum").Text = "3";
            });
            PickQueue.Enqueue(new ElementId(11), new XYZ(2, 0, 0));
            Assert.Equal(Result.Succeeded, host.Run("CommandDrawDoorWindows"));
            Assert.Equal(new[] { 5.0, 10, 15 }, Placed(host).Select(p => Math.Round(p.X, 6)).OrderBy(x => x));

            // With no type chosen the click places nothing; the grid modes need grids.
            host = AddIns.Start(Model());
            PickQueue.Enqueue(new ElementId(11), new XYZ(2, 0, 0));
            Assert.Equal(Result.Failed, host.Run("CommandDrawDoorWindows", out string message));
            Assert.Equal("请选择门窗类型", message);
            host = AddIns.Start(Model());
            AnswerDrawing(f => Control<RadioButton>(f, "radioGridFen").Checked = true);
            PickQueue.Enqueue(new ElementId(11), new XYZ(2, 0, 0));
            Assert.Equal(Result.Failed, host.Run("CommandDrawDoorWindows", out message));
            Assert.Equal("该定位方式需点选轴线", message);
            Assert.Empty(Placed(host));
        }

        [Fact]
        public void BatchJoinPunchesTheReportsOpeningsOncePerPunchAndReportsTheMissingElements()
        {
            // Nothing opens the screen: it is opened here on the host's document. Punch 1 is listed twice; punch 2's element 999 is not in the model.
            var host = AddIns.Start(Model());
            var uiDoc = host.UIApplication.ActiveUIDocument;
            JALNENIA.BIM.RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            string report = Path.Combine(Path.GetTempPath(), "t8-report-" + Guid.NewGuid() + ".xml");
            string row = "<Punch><MEPPunchA_ID>{0}</MEPPunchA_ID><构件ID>{1}</构件ID><X>3048</X><Y>0</Y><Z>1524</Z><宽>609.6</宽><高>609.6</高></Punch>";
            File.WriteAllText(report, "<PunchReport>" + string.Format(row, 1, 11) + string.Format(row, 1, 11) + string.Format(row, 2, 999) + "</PunchReport>");
            var form = new FormBatchJoin(uiDoc) { ModalLessEvent = new JALNENIA.BIM.RevitCommonLib.RevitModalLessEvent(uiDoc) };
            form.Show();
            Control<TextBox>(form, "tbFilePath").Text = report;
            Control<Button>(form, "btnCheckReport").PerformClick();
            Assert.Equal(new[] { "洞口2：构件999在模型中不存在" }, Control<ListBox>(form, "lbJoinInfo").Items.Cast<string>());
            // 全不选: the join is refused with a message and the window stays; 全选 checks them again.
            string refused = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (o, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                refused = box?.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string;
                box?.Close();
            };
            timer.Start();
            Control<Button>(form, "btnSelectNull").PerformClick();
            Control<Button>(form, "btnJoin").PerformClick();
            timer.Dispose();
            Assert.Equal("没有选择任何行，操作已经取消", refused);
            Assert.False(form.IsDisposed);
            Control<Button>(form, "btnSelectAll").PerformClick();
            Control<Button>(form, "btnJoin").PerformClick();
            Assert.True(form.IsDisposed);
            var opening = new FilteredElementCollector(host.Document()).OfClass(typeof(Opening)).Cast<Opening>().Single();
            Assert.Equal(11, opening.Host.Id.IntegerValue);
            Assert.True(opening.BoundaryRect[0].IsAlmostEqualTo(new XYZ(9, 0, 4)));
            Assert.True(opening.BoundaryRect[1].IsAlmostEqualTo(new XYZ(11, 0, 6)));
        }
    }
}
