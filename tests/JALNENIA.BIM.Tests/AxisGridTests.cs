/*
 * Tests the toolbox's axis and grid features in the host. Most tests build an XML model from the
 * Grid and ArcGrid strings, start both add-ins on it through Start, and then do one of two things:
 * run a command while a Person answers its forms, or call the forms' and LZAxisHelper's members
 * directly. Private controls are reached by name through Field. One test instead launches the host
 * as a separate mono process and closes its dialogs from outside through the nested X11 class. The
 * assertions read back grid names, curves and the values the forms compute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitToolBox;
using JALNENIA.BIM.RevitToolBox.UnitConvert;
using RevitHost;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Axes and grids (arc-grid angle, the re-sort forms' numbering, the grid groups of LZAxisHelper).</summary>
    public class AxisGridTests
    {
        /// <summary>
        /// One straight grid of the host's XML model, running from (x0, y0) to (x1, y1) at z 0; the
        /// coordinates are written with double's default string form.
        /// </summary>
        static string Grid(int id, string name, double x0, double y0, double x1, double y1) =>
            "<element id=\"" + id + "\" class=\"Grid\" name=\"" + name + "\" category=\"OST_Grids\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 +
            "\" z0=\"0\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"0\"/></element>";

        /// <summary>
        /// One arc grid centred at (cx, 0, 0) with the X and Y axes as its basis, sweeping from
        /// angle 0 to end in radians; with cx 0, radius 30 and end π/2 it runs from (30, 0, 0) to
        /// (0, 30, 0).
        /// </summary>
        static string ArcGrid(int id, string name, double cx, double radius, double end) =>
            "<element id=\"" + id + "\" class=\"Grid\" name=\"" + name + "\" category=\"OST_Grids\"><curve kind=\"arc\" cx=\"" + cx +
            "\" cy=\"0\" cz=\"0\" radius=\"" + radius + "\" start=\"0\" end=\"" + end + "\" xx=\"1\" xy=\"0\" xz=\"0\" yx=\"0\" yy=\"1\" yz=\"0\"/></element>";

        /// <summary>A model with a plan (id 3, active) and the given grids.</summary>
        static Host Start(string grids)
        {
            // A new GUID-named temp file per call, so no two tests share a model file.
            string path = Path.Combine(Path.GetTempPath(), "t2-" + Guid.NewGuid() + ".xml");
            // Plan 3 points at level 100 through its level attribute, and activeView="3" makes it
            // the view the commands and forms work in.
            File.WriteAllText(path, "<model title=\"Grids\" activeView=\"3\"><element id=\"100\" class=\"Level\" name=\"Level 1\"/>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" + grids + "</model>");
            // AddIns.Start throws with the host's captured output when startup fails, so a broken
            // add-in stops the test here.
            var host = AddIns.Start(path);
            // As a command of the session would, for the tool forms' base.
            RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            return host;
        }

        /// <summary>
        /// Reads a private instance field of the form by name; GetField returns null for an unknown
        /// name, so a renamed control fails as a NullReferenceException, and a control of another
        /// type fails as an InvalidCastException.
        /// </summary>
        static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void GridArcAngleSetsTheAngleOfEachSelectedArcGridAndShowsTheErrorOfAnOtherElement()
        {
            // The arc spans π/2, so the form should first show "90"; the straight grid 11 is
            // selected only to make the command report an element that is not an arc grid.
            var host = Start(ArcGrid(10, "1", 0, 30, Math.PI / 2) + Grid(11, "A", 0, 0, 40, 0));
            var doc = host.Document();
            host.UIApplication.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(11), new ElementId(10) });
            string shown = null;
            bool refused = false;
            // The handler takes only the angle form; every other form returns false, so Person
            // records its text and closes it.
            using (var person = new Person(form =>
            {
                if (!(form is GridArcAngleForm)) return false;
                var angle = Field<ComboBox>(form, "cmbAngle");
                shown = angle.Text;
                // An angle of 400 should be refused: after OK the form must still be visible, and
                // that state is kept in refused.
                angle.Text = "400";
                Field<Button>(form, "btnOK").PerformClick();
                refused = form.Visible;
                angle.Text = "60";
                Field<Button>(form, "btnOK").PerformClick();
                // Returning true marks the form as answered, so its text does not go into
                // person.Messages.
                return true;
            }))
            {
                // Run blocks while the dialogs show, so the Person's timer has to stay alive until
                // Run returns; that is why these asserts sit inside the using block.
                Assert.Equal(Result.Succeeded, host.Run("GridArcAngle"));
                // Exactly one message box is expected, with this text.
                Assert.Equal("所选元素不是圆弧轴网！", string.Join("|", person.Messages));
            }
            Assert.Equal("90", shown);
            Assert.True(refused);
            // The arc keeps radius 30, its centre at the origin and its start at (30, 0, 0); only
            // its end moves, so Angle must now read 60.
            var arc = (Arc)((Grid)doc.GetElement(new ElementId(10))).Curve;
            Assert.Equal(30, arc.Radius, 9);
            Assert.True(arc.Center.IsAlmostEqualTo(XYZ.Zero));
            Assert.True(arc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(30, 0, 0)));
            Assert.Equal(60, GridArcAngleForm.Angle(arc), 9);

            // With nothing selected it asks for a grid and opens no dialog.
            host.UIApplication.ActiveUIDocument.Selection.SetElementIds(new List<ElementId>());
            string message;
            // The out overload returns the command's message; Cancelled with this text means no
            // dialog was opened.
            Assert.Equal(Result.Cancelled, host.Run("GridArcAngle", out message));
            Assert.Equal("请选择一条轴网曲线！", message);
        }

        [Fact]
        public void GridArcAngleRunsToItsEndFromTheStartCommand()
        {
            // The angle dialogs read the configuration database, which Mono's OleDb can't open: the host outlives that.
            string model = Path.Combine(Path.GetTempPath(), "t2-" + Guid.NewGuid() + ".xml");
            // Two arcs of one radian each, and no activeView in this model; ids 10 and 11 are
            // preselected through the command line instead.
            File.WriteAllText(model, "<model title=\"Grids\">" + ArcGrid(10, "1", 0, 30, 1) + ArcGrid(11, "2", 0, 40, 1) + "</model>");
            // The host loads both manifests, opens the model, selects 10 and 11 and runs
            // GridArcAngle, then writes "GridArcAngle: Succeeded" on standard output.
            var start = new ProcessStartInfo("mono", "RevitHost.exe JALNENIA.BIM.RevitCommonLib.addin JALNENIA.BIM.RevitToolBox.addin --model " +
                model + " --select 10,11 GridArcAngle") { WorkingDirectory = AddIns.Folder, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process host = Process.Start(start))
            {
                // Standard output is read asynchronously before any waiting, so the child cannot
                // block on a full pipe while the test waits for it to exit.
                var output = host.StandardOutput.ReadToEndAsync();
                // The user closes both angle dialogs.
                Assert.True(X11.Close("圆弧轴网角度", 2, TimeSpan.FromSeconds(60)));
                // The host gets 60000 ms more to finish after its dialogs are closed.
                Assert.True(host.WaitForExit(60000));
                Assert.Contains("GridArcAngle: Succeeded", output.Result);
                Assert.Equal(0, host.ExitCode);
            }
        }

        /// <summary>Closes another program's windows on this display as a person does with their close box (X11's WM_DELETE_WINDOW).</summary>
        static class X11
        {
            const string Lib = "libX11.so.6";
            [DllImport(Lib)] static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport(Lib)] static extern int XCloseDisplay(IntPtr display);
            [DllImport(Lib)] static extern IntPtr XDefaultRootWindow(IntPtr display);
            [DllImport(Lib)] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
            [DllImport(Lib)] static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
            [DllImport(Lib)] static extern int XFree(IntPtr data);
            [DllImport(Lib)] static extern int XFlush(IntPtr display);
            [DllImport(Lib)] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
            /// <summary>
            /// The event mask is zero, so the event is delivered to the target window itself.
            /// </summary>
            [DllImport(Lib)] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref ClientMessage message);

            /// <summary>XClientMessageEvent, in the size of an XEvent.</summary>
            [StructLayout(LayoutKind.Sequential, Size = 192)]
            struct ClientMessage
            {
                /// <summary>
                /// The fields follow the leading members of XClientMessageEvent; Data0 is the first
                /// item of its data, and the StructLayout size pads the struct to the length of a
                /// whole XEvent.
                /// </summary>
                public int Type; public IntPtr Serial; public int SendEvent; public IntPtr Display; public IntPtr Window;
                public IntPtr MessageType; public int Format; public IntPtr Data0;
            }

            /// <summary>Closes count windows of that title as they open; false when they don't open in time.</summary>
            public static bool Close(string title, int count, TimeSpan timeout)
            {
                // Passing IntPtr.Zero opens the display named by the DISPLAY environment variable;
                // the result is not checked.
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // closed keeps the windows already sent a close request, so a window still listed
                // on a later pass is not counted twice.
                var closed = new HashSet<IntPtr>();
                // The Sleep sits in the loop's increment, so each pass is followed by a 200 ms
                // pause; the loop ends when count windows are closed or the timeout passes.
                for (DateTime end = DateTime.Now + timeout; closed.Count < count && DateTime.Now < end; System.Threading.Thread.Sleep(200))
                {
                    // Only the direct children of the root window are scanned, so a titled window
                    // nested deeper is not found.
                    XQueryTree(display, XDefaultRootWindow(display), out _, out _, out IntPtr children, out int n);
                    for (int i = 0; i < n; i++)
                    {
                        // children is an array of n window ids, read one at a time at offset i ×
                        // IntPtr.Size.
                        IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size), name;
                        // XFetchName returns 0 when the window has no name; such windows are
                        // skipped.
                        if (closed.Contains(window) || XFetchName(display, window, out name) == 0) continue;
                        bool match = Marshal.PtrToStringAnsi(name) == title;
                        // The fetched name is freed right after the comparison, whether or not it
                        // matched.
                        XFree(name);
                        if (!match) continue;
                        // A WM_PROTOCOLS client message whose first data item is the
                        // WM_DELETE_WINDOW atom, in 32-bit format.
                        var message = new ClientMessage { Type = 33, Window = window, MessageType = XInternAtom(display, "WM_PROTOCOLS", false),
                                                          Format = 32, Data0 = XInternAtom(display, "WM_DELETE_WINDOW", false) };
                        XSendEvent(display, window, false, IntPtr.Zero, ref message);
                        XFlush(display);
                        closed.Add(window);
                        // At most one window is closed per pass, so two matching windows need at
                        // least two passes, about 200 ms apart.
                        break;
                    }
                    // The children array is freed on each pass.
                    if (children != IntPtr.Zero) XFree(children);
                }
                XCloseDisplay(display);
                // True only when exactly count windows were sent the close request.
                return closed.Count == count;
            }
        }

        [Fact]
        public void AxisHelperGroupsParallelGridsAndConcentricArcsWithTheirRadialGrids()
        {
            // Grids 1 and 2 are vertical at x 0 and 10, and A and B are horizontal at y -10 and
            // 10. C1 and C2 share the centre (100, 0, 0) with radii 10 and 20, and R1 and R2 start
            // from that centre. D1 stands alone at x 300.
            var host = Start(Grid(10, "1", 0, 0, 0, 30) + Grid(11, "2", 10, 30, 10, 0) + Grid(12, "A", -5, -10, 40, -10) + Grid(13, "B", -5, 10, 40, 10) +
                             ArcGrid(20, "C1", 100, 10, Math.PI) + ArcGrid(21, "C2", 100, 20, Math.PI) + Grid(22, "R1", 100, 0, 100, 30) +
                             Grid(23, "R2", 100, 0, 130, 0) + ArcGrid(24, "D1", 300, 10, 1));
            var helper = new LZAxisHelper(host.Document());
            // Names are sorted inside each group, so only the order of the groups is checked, not
            // the order within them.
            Func<List<AxisEquation>, string> names = g => string.Join(",", g.Select(ax => ax.grid.Name).OrderBy(n => n));
            // R1 and R2 are straight, yet they are expected with the arcs rather than in lines,
            // because they radiate from C1 and C2's centre.
            Assert.Equal(new[] { "1,2", "A,B" }, helper.lines.Select(names));
            Assert.Equal(new[] { "C1,C2", "R1,R2", "D1" }, helper.arcLines.Select(names));
            // The second arc group, the radial lines, carries the arcs' centre.
            Assert.True(helper.arcLines[1].All(ax => ax.centerPoint.IsAlmostEqualTo(new XYZ(100, 0, 0))));
            // A grid drawn downward is turned to run upward.
            Assert.Equal(0, helper.lines[0].Single(ax => ax.grid.Name == "2").startY);
        }

        [Fact]
        public void LablesCountOnSkippingIAndOAndOnlyGroupsOfSeveralGridsAreRenamed()
        {
            Assert.Equal("J", ReSortLable.text1212('I'));
            Assert.Equal("P", ReSortLable.text1212('O'));
            Assert.Equal("H", ReSortLable.text1212('H'));
            Assert.Equal("J", ReSortLable.NextLable("H"));
            Assert.Equal("P", ReSortLable.NextLable("N"));
            Assert.Equal("10", ReSortLable.NextLable("9"));
            Assert.Equal("1-J", ReSortLable.NextLable("1-H"));

            // Three parallel vertical grids form one group; the horizontal A is alone in its
            // group.
            var host = Start(Grid(10, "1", 0, 0, 0, 30) + Grid(11, "2", 10, 0, 10, 30) + Grid(12, "3", 20, 0, 20, 30) + Grid(13, "A", 0, 0, 40, 0));
            var doc = host.Document();
            var helper = new LZAxisHelper(doc);
            AxisEquation start;
            // Starting from "H", the first group is numbered H, J, K, skipping I; start returns
            // grid "1", the one at x 0.
            var groups = ReSortLable.SortPartAxis(helper.lines, new List<List<AxisEquation>>(), out start, doc, "H");
            Assert.Equal(new[] { "H", "J", "K" }, groups[0].Select(ax => ax.lable));
            Assert.Equal("1", start.grid.Name);
            using (var t = new Transaction(doc, "重排"))
            {
                t.Start();
                // ChangeAxisLable is called inside a started transaction, as the document needs
                // for renaming.
                ReSortLable.ChangeAxisLable(groups, new List<List<AxisEquation>>(), doc);
                t.Commit();
            }
            // The renamed grids gain the 轴 suffix; A keeps its name because its group has a single
            // grid.
            Assert.Equal(new[] { "H轴", "J轴", "K轴", "A" }, new[] { 10, 11, 12, 13 }.Select(id => doc.GetElement(new ElementId(id)).Name));
        }

        [Fact]
        public void SortAllAxisRenamesTheNumberedGroupsWithTheirSuffix()
        {
            // Grids 1, 2 and 3 are evenly spaced 10 apart, and grid 5 stands further off at x 50.
            var host = Start(Grid(10, "1", 0, 0, 0, 30) + Grid(11, "2", 10, 0, 10, 30) + Grid(12, "3", 20, 0, 20, 30) + Grid(13, "5", 50, 0, 50, 30));
            var doc = host.Document();
            ReturnResult result;
            using (var t = new Transaction(doc, "重排轴网编号"))
            {
                t.Start();
                // SortAllAxis runs inside the test's own transaction, not one of its own.
                result = new ReSortLable(doc, host.UIApplication.ActiveUIDocument, "1", "2").SortAllAxis();
                t.Commit();
            }
            Assert.Equal("全部完成", result.ToString());
            // Each grid keeps its number, 5 included, and gains the 轴 suffix.
            Assert.Equal(new[] { "1轴", "2轴", "3轴", "5轴" }, new[] { 10, 11, 12, 13 }.Select(id => doc.GetElement(new ElementId(id)).Name));
        }

        [Fact]
        public void AxisOffsetKeepsEveryDigitTypedAndIsDoubledOnceWhenTheBoxIsLeft()
        {
            // Start is called only to set the session's UIApplication for the form; its host is
            // not used.
            Start("");
            using (var form = new FormAddAxis())
            {
                form.Show();
                var box = Field<RevitCommonLib.WaterMarkTextBox>(form, "tbDistance");
                var append = Field<CheckBox>(form, "chkAppend");
                // A person selects the box's text, types over it key by key, then moves on to the check box.
                Action<string> type = digits =>
                {
                    // Focusing the box first makes the later focus move to append fire the box's
                    // leave handling.
                    box.Select();
                    box.SelectAll();
                    // Each SelectedText assignment replaces the current selection, or inserts at
                    // the caret, with one key, as typing does.
                    foreach (char key in digits) box.SelectedText = key.ToString();
                    append.Select();
                };
                type("1500");
                Assert.Equal("1500", box.Text);
                Assert.Equal(1500, form.OffValue);

                // With append checked, typing 1500 again and leaving gives 3000, so the value is
                // doubled once; IsAppend reads false afterwards.
                append.Checked = true;
                type("1500");
                Assert.Equal("3000", box.Text);
                Assert.False(form.IsAppend);

                // The reference line's distance from the arc's centre is shown in millimetres.
                form.SetRdbInfo(XYZ.Zero, new XYZ(0.5, 0, 0));
                Assert.Equal("距参照边线152.40mm", Field<RadioButton>(form, "rdbOffAngel").Text);
            }
        }

        [Fact]
        public void DrawAxisOkTurnsTheSpacingTablesIntoNamedGridsAtTheirPositions()
        {
            // Two grid types; SetCmbGridTypes is expected to choose "1 轴网" over "6.5mm".
            var host = Start("<element id=\"50\" class=\"GridType\" name=\"6.5mm\"/><element id=\"51\" class=\"GridType\" name=\"1 轴网\"/>");
            var doc = host.Document();
            var form = new FormDrawAxis(new ExternalCommandData { Application = host.UIApplication, View = doc.ActiveView }, "A", "1");
            Action<string, string[][]> fill = (table, rows) =>
            {
                // Each table's DataSource is a DataTable, so rows added to it reach the form as
                // typed rows would.
                var data = (System.Data.DataTable)Field<DataGridView>(form, table).DataSource;
                foreach (var row in rows) data.Rows.Add(row);
            };
            // Up: two spans of 6000 and one of 3000; down: one of 7500; left: a separator row, then two of 4500.
            fill("dataGridViewUp", new[] { new[] { "2", "6000" }, new[] { "1", "3000" } });
            fill("dataGridViewDown", new[] { new[] { "1", "7500" } });
            fill("dataGridViewLeft", new[] { new[] { "---------", "---------" }, new[] { "2", "4500" } });
            Field<TextBox>(form, "tbRowMark").Text = "H";
            // Private form members are invoked through reflection, with a null sender for the
            // click.
            form.GetType().GetMethod("SetCmbGridTypes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Assert.Equal("1 轴网", form.GridType.Name);
            form.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

            var axis = form.viewAxisLineData;
            // Up gives 2 × 6000 + 3000 = 15000, so UpDownLen is 15000. Left gives 2 × 4500 = 9000,
            // and its separator row adds nothing.
            Assert.Equal(15000, axis.UpDownLen);
            Assert.Equal(9000, axis.LeftRightLen);
            // The up positions 0, 6000, 12000, 15000 and the down positions 0, 7500 merge into one
            // sorted list without repeats.
            Assert.Equal(new float[] { 0, 6000, 7500, 12000, 15000 }, axis.updownData);
            // 7500 comes only from the down table, so it is marked downrightType; 6000 comes from
            // the up table, so it is marked upleftType.
            Assert.Equal(ControlAxisType.downrightType, axis.updownDataAxisNum[2].ControlAxisType);
            Assert.Equal(ControlAxisType.upleftType, axis.updownDataAxisNum[1].ControlAxisType);

            var ids = new DrawRevitAxis(host.UIApplication, axis, form.GridType).CreateGrids();
            var grids = ids.Select(id => (Grid)doc.GetElement(id)).ToList();
            // The five vertical positions become grids 1 to 5, numbered from the "1" given to the
            // form; the three left positions 0, 4500 and 9000 become H, J, K, numbered from
            // tbRowMark.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "H", "J", "K" }, grids.Select(g => g.Name));
            Assert.All(grids, g => Assert.Equal(51, g.GetTypeId().IntegerValue));
            double mm = 1 / 304.8;
            // Grid 3 sits at x 7500 mm and runs from -5000 to 9000 + 5000 = 14000 mm, so each end
            // overhangs the table's span by 5000 mm.
            Assert.True(grids[2].Curve.GetEndPoint(0).IsAlmostEqualTo(new XYZ(7500 * mm, -5000 * mm, 0)));
            Assert.True(grids[2].Curve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(7500 * mm, 14000 * mm, 0)));
            // Grid J sits at y 4500 mm and runs from -5000 to 15000 + 5000 = 20000 mm.
            Assert.True(grids[6].Curve.GetEndPoint(0).IsAlmostEqualTo(new XYZ(-5000 * mm, 4500 * mm, 0)));
            Assert.True(grids[6].Curve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(20000 * mm, 4500 * mm, 0)));

            // A turned and slanted set: the axes at 60 degrees to each other, all turned by 90.
            Field<TextBox>(form, "tbAngel").Text = "60";
            Field<TextBox>(form, "tbInsertAngel").Text = "90";
            form.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // A null grid type is passed this time; only the geometry is checked.
            var turned = new DrawRevitAxis(host.UIApplication, form.viewAxisLineData, null).CreateGrids().Select(id => (Grid)doc.GetElement(id)).ToList();
            var slant = new XYZ(Math.Cos(Math.PI / 3), Math.Sin(Math.PI / 3), 0);
            // With axes at 60 degrees, grid 2 starts at x 6000 mm moved 5000 mm back along the
            // slant; the 90-degree turn then maps (x, y) to (-y, x).
            var expected = new XYZ(6000 * mm, 0, 0) + slant * (-5000 * mm);
            Assert.True(turned[1].Curve.GetEndPoint(0).IsAlmostEqualTo(new XYZ(-expected.Y, expected.X, 0)));
        }
    }
}
