/*
 * Exercises the curtain-wall design window through its real controls, and checks the
 * plane-geometry helpers behind its preview. Each UI test follows the same sequence. Open writes a
 * one-wall model to a temp file, starts the add-in host on it and stores the UIApplication in the
 * shared singleton. Design then builds the form from that singleton and runs the test's actions
 * inside the modal window. The tests read lengths in feet from the document and type them into the
 * form in millimetres (304.8 mm per foot). The later tests need no model and call the 2D segment,
 * panel, matrix and polygon helpers directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib.Tool;
using JALNENIA.BIM.RevitToolBox;
using Xunit;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The curtain-wall preview's plane geometry (segments, cells, transform, polygon and distance rules).</summary>
    public class CurtainWallTests
    {
        /// <summary>
        /// The value is concatenated through its ToString, so 12 becomes value="12"; nothing is
        /// escaped, so names and values must not contain quotes.
        /// </summary>
        static string P(string name, string type, object value, string bip) =>
            "<param name=\"" + name + "\" bip=\"" + bip + "\" type=\"" + type + "\" value=\"" + value + "\"/>";

        /// <summary>A curtain wall 20 (30 ft along +X, 12 ft high) of type 10 on level 1, a mullion family 30 with types 31 and 32 and the
        /// curtain wall family 40 with panel types 41 and 42.</summary>
        static Document Open()
        {
            // Level 1 at elevation 0 and its active plan 2; wall 20 runs 30 ft along +X from the
            // origin and is 12 ft high. The two mullion types and two panel types give the
            // window's type lists something to show.
            string xml = "<model title=\"Curtain\" activeView=\"2\">" +
                "<element id=\"1\" class=\"Level\" name=\"L1\">" + P("Elevation", "Double", 0, "LEVEL_ELEV") + "</element>" +
                "<element id=\"2\" class=\"ViewPlan\" name=\"L1\" level=\"1\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"幕墙\" category=\"OST_Walls\" kind=\"Curtain\"/>" +
                "<element id=\"20\" class=\"Wall\" category=\"OST_Walls\" level=\"1\" type=\"10\">" +
                "<curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"30\" y1=\"0\" z1=\"0\"/>" +
                P("Unconnected Height", "Double", 12, "WALL_USER_HEIGHT_PARAM") + "</element>" +
                "<element id=\"30\" class=\"Family\" name=\"Rectangular Mullion\" category=\"OST_CurtainWallMullions\"/>" +
                "<element id=\"31\" class=\"MullionType\" name=\"50x150\" category=\"OST_CurtainWallMullions\" familyId=\"30\"/>" +
                "<element id=\"32\" class=\"MullionType\" name=\"25x100\" category=\"OST_CurtainWallMullions\" familyId=\"30\"/>" +
                "<element id=\"40\" class=\"Family\" name=\"Curtain Wall\" category=\"OST_CurtainWallPanels\"/>" +
                "<element id=\"41\" class=\"PanelType\" name=\"Glazed\" category=\"OST_CurtainWallPanels\" familyId=\"40\"/>" +
                "<element id=\"42\" class=\"PanelType\" name=\"Solid\" category=\"OST_CurtainWallPanels\" familyId=\"40\"/>" +
                "</model>";
            // A fresh GUID-named file per call keeps each test on its own model.
            string path = Path.Combine(Path.GetTempPath(), "t10-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            var uiapp = AddIns.Start(path).UIApplication;
            // Design reads this singleton when it builds the LzDocument, so Open must run before
            // Design.
            SingletonToolForAddIn.ModExFunc.SgtUiapp = uiapp;
            return uiapp.ActiveUIDocument.Document;
        }

        /// <summary>Opens the design window on wall 20 and lets answer work in it; rethrows what failed inside.</summary>
        static void Design(Document doc, Action<DesignCurtainForm> answer)
        {
            var wall = (Wall)doc.GetElement(new ElementId(20));
            var curve = ((LocationCurve)wall.Location).Curve;
            var lzDocument = new LzDocument(new ExternalCommandData { Application = SingletonToolForAddIn.ModExFunc.SgtUiapp });
            Exception failure = null;
            // The form receives the wall, its curtain grid and the wall line's two ends, (0,0,0)
            // and (30,0,0).
            using (var form = new DesignCurtainForm(lzDocument, wall, wall.CurtainGrid, curve.GetEndPoint(0), curve.GetEndPoint(1)))
            {
                // The answer is registered before ShowDialog because ShowDialog blocks until the
                // window closes.
                AddIns.Answer<DesignCurtainForm>(f =>
                {
                    // Failed assertions are caught here instead of escaping the window's message
                    // loop.
                    try { answer(f); }
                    catch (Exception e) { failure = e; }
                    // Closing the window lets ShowDialog return; the IsDisposed check skips forms
                    // that the button already closed.
                    if (!f.IsDisposed) f.Close();
                });
                form.ShowDialog();
            }
            // The inner failure is rethrown only after the form is disposed, so the test still
            // fails with its real cause.
            if (failure != null) throw new Exception("in the window", failure);
        }

        /// <summary>
        /// Find searches nested controls too; a missing name throws on [0] instead of returning
        /// null.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>
        /// Toolbar buttons live in the tsOperation strip, not in Controls; First throws if no item
        /// has that name.
        /// </summary>
        static void Click(Form form, string button) =>
            ((ToolStrip)form.Controls.Find("tsOperation", true)[0]).Items.Cast<ToolStripItem>().First(i => i.Name == button).PerformClick();

        /// <summary>A left click on the preview at the wall's point (distance along it, height), in feet.</summary>
        static void ClickAt(DesignCurtainForm form, double distance, double height)
        {
            // The canvas maps wall feet to preview pixels, and the result is rounded to whole
            // pixels. Assertions on clicked positions therefore allow some tolerance.
            var canvas = form.RevitCurtain.Canvas;
            var box = Find<PictureBox>(form, "pbPreviewUI");
            // OnMouseClick is protected and is called by reflection, because PerformClick cannot
            // carry a position.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(canvas.ToX(distance)), (int)Math.Round(canvas.ToY(height)), 0) });
        }

        [Fact]
        public void TheDesignWindowLaysOutTheGridBySpacingAndAlignment()
        {
            var doc = Open();
            var grid = ((Wall)doc.GetElement(new ElementId(20))).CurtainGrid;
            Design(doc, f =>
            {
                Find<RadioButton>(f, "rdbLeft").Checked = true;
                Find<RadioButton>(f, "rdbDown").Checked = true;
                // 3048 mm is 10 ft, so the 30 ft wall gets vertical lines at 10 and 20. 1219.2 mm
                // is 4 ft, so the 12 ft height gets lines at 4 and 8.
                Find<TextBox>(f, "tbVertSpacing").Text = "3048";
                Find<TextBox>(f, "tbHorizSpacing").Text = "1219.2";
                Find<Button>(f, "btnGridsOk").PerformClick();
                Assert.Equal(ModalResult.OK, f.ModalResult);
            });
            // vertical lines 10 ft apart from the wall's end, horizontal ones 4 ft apart from its bottom
            var v = grid.GetVGridLineIds().Select(id => ((CurtainGridLine)doc.GetElement(id)).FullCurve.GetEndPoint(0).X).OrderBy(x => x).ToList();
            var u = grid.GetUGridLineIds().Select(id => ((CurtainGridLine)doc.GetElement(id)).FullCurve.GetEndPoint(0).Z).OrderBy(z => z).ToList();
            Assert.Equal(new[] { 10.0, 20.0 }, v.Select(x => Math.Round(x, 6)));
            Assert.Equal(new[] { 4.0, 8.0 }, u.Select(z => Math.Round(z, 6)));
            // Two lines each way split the wall into 3 × 3 = 9 panels.
            Assert.Equal(9, grid.GetPanelIds().Count);

            // with offsets the lines start 5 ft from the chosen side and keep their spacing
            Design(doc, f =>
            {
                Find<RadioButton>(f, "rdbLeft").Checked = true;
                Find<RadioButton>(f, "rdbDown").Checked = true;
                Find<TextBox>(f, "tbVertSpacing").Text = "3048";
                Find<TextBox>(f, "tbHorizSpacing").Text = "1219.2";
                // A 1524 mm (5 ft) offset moves the first line. Vertically that gives 5, 15 and
                // 25, since 35 is past the 30 ft end. Horizontally it gives 5 and 9, since 13 is
                // past the 12 ft top.
                Find<TextBox>(f, "tbVertOffset").Text = "1524";
                Find<TextBox>(f, "tbHorizOffset").Text = "1524";
                Find<Button>(f, "btnGridsOk").PerformClick();
            });
            // Lines from the first layout at 10 and 20 are not among the results, so laying out
            // again replaces the earlier grid.
            Assert.Equal(new[] { 5.0, 15.0, 25.0 }, grid.GetVGridLineIds().Select(id => Math.Round(((CurtainGridLine)doc.GetElement(id)).FullCurve.GetEndPoint(0).X, 6)).OrderBy(x => x));
            Assert.Equal(new[] { 5.0, 9.0 }, grid.GetUGridLineIds().Select(id => Math.Round(((CurtainGridLine)doc.GetElement(id)).FullCurve.GetEndPoint(0).Z, 6)).OrderBy(z => z));
        }

        [Fact]
        public void TheGridWindowSetsLinesBySpacingListsAndRefusesTooLongOnes()
        {
            var doc = Open();
            var grid = ((Wall)doc.GetElement(new ElementId(20))).CurtainGrid;
            string refused = null;
            Design(doc, f =>
            {
                AddIns.Answer<DesignGridForm>(g =>
                {
                    // The spacings add up: 5000 + 9000 mm, and even 5000 mm alone, exceed the 12
                    // ft (3657.6 mm) height, so Apply refuses and writes the reason into
                    // lbDataStyle.
                    Find<TextBox>(g, "tbX").Text = "5000,9000";
                    Find<Button>(g, "btnApply").PerformClick();
                    refused = Find<Label>(g, "lbDataStyle").Text;
                    Find<TextBox>(g, "tbX").Text = "1000,1500";
                    Find<TextBox>(g, "tbY").Text = "2*3048";
                    Find<Button>(g, "btnApply").PerformClick();
                    Find<Button>(g, "btnExit").PerformClick();
                });
                Click(f, "btnDesignGrid");
                // UPositions are cumulative heights in feet; × 304.8 gives 1000 and then 1000 +
                // 1500 = 2500 mm.
                Assert.Equal(new[] { 1000.0, 2500.0 }, f.RevitCurtain.UPositions.Select(h => Math.Round(h * 304.8, 3)));
            });
            Assert.Contains("须小于", refused);
            Assert.Equal(new[] { 10.0, 20.0 }, grid.GetVGridLineIds().Select(id => Math.Round(((CurtainGridLine)doc.GetElement(id)).FullCurve.GetEndPoint(0).X, 6)).OrderBy(x => x));
            Assert.Equal(9, grid.GetPanelIds().Count);
        }

        [Fact]
        public void PreviewClicksAddAndClearGridLinesAndSetPanelTypes()
        {
            var doc = Open();
            var grid = ((Wall)doc.GetElement(new ElementId(20))).CurtainGrid;
            Design(doc, f =>
            {
                Click(f, "btnAddGrid");
                ClickAt(f, 0.3, 6);      // by the wall's start: a horizontal (U) line at 6 ft
                Click(f, "btnAddGrid");
                ClickAt(f, 15, 0.3);     // by its bottom: a vertical (V) line at 15 ft
                Assert.Single(grid.GetUGridLineIds());
                Assert.Single(grid.GetVGridLineIds());
                // Checked to one decimal place only, because ClickAt rounds to whole pixels.
                Assert.Equal(6, ((CurtainGridLine)doc.GetElement(grid.GetUGridLineIds().First())).FullCurve.GetEndPoint(0).Z, 1);
                // One line each way gives 2 × 2 = 4 panels.
                Assert.Equal(4, grid.GetPanelIds().Count);

                // With no choice made, the mullion combo shows family 30 and its type 50x150.
                var combo = Find<GroupCombo>(f, "gcmbMullionType");
                Assert.Equal("Rectangular Mullion", combo.CmbGroup.Text);
                Assert.Equal("50x150", combo.CmbSubItem.Text);

                Click(f, "btnChangeAllPanelType");
                var panelType = Find<ComboBox>(f, "autoCmbPanelType");
                panelType.SelectedItem = "Solid";
                Find<Button>(f, "btnPanelTypeApply").PerformClick();
                // Panel type 42 is Solid; every panel must have taken it, not just a selected one.
                Assert.All(grid.GetPanelIds(), id => Assert.Equal(42, doc.GetElement(id).GetTypeId().IntegerValue));

                Click(f, "btnClearGrid");
                Assert.Empty(grid.GetUGridLineIds());
                Assert.Empty(grid.GetVGridLineIds());
                // Clearing removes all grid lines and leaves one panel spanning the whole wall.
                Assert.Single(grid.GetPanelIds());
            });
        }

        [Fact]
        public void TheDeleteToolTakesOutTheGridLineClickedInThePreview()
        {
            var doc = Open();
            var grid = ((Wall)doc.GetElement(new ElementId(20))).CurtainGrid;
            Design(doc, f =>
            {
                Click(f, "btnAddGrid");
                ClickAt(f, 15, 0.3);     // a vertical (V) line at 15 ft
                Assert.Single(grid.GetVGridLineIds());
                Click(f, "btnDeleteGrid");
                // The click lands on the line's x but well above the bottom edge, so the delete
                // tool finds the line by position.
                ClickAt(f, 15, 6);       // on that line, half way up
                Assert.Empty(grid.GetVGridLineIds());
                // With the only line gone, the wall is back to one panel.
                Assert.Single(grid.GetPanelIds());
            });
        }

        [Fact]
        public void TheMullionWindowListsTheLinesAndPutsTheChosenTypesOnThem()
        {
            var doc = Open();
            var grid = ((Wall)doc.GetElement(new ElementId(20))).CurtainGrid;
            string listed = null;
            Design(doc, f =>
            {
                Click(f, "btnAddGrid");
                ClickAt(f, 0.3, 6);
                Click(f, "btnAddGrid");
                ClickAt(f, 15, 0.3);
                AddIns.Answer<DesignMullionForm>(m =>
                {
                    // The label is read before any change; one horizontal line was added, so it
                    // must mention 1.
                    listed = Find<Label>(m, "lbHorizo").Text;
                    // Only the X combo is changed, to 25x100 (type 32); the Y combo keeps its
                    // default.
                    Find<GroupCombo>(m, "grpcmbXMullionType").CmbSubItem.SelectedItem = Find<GroupCombo>(m, "grpcmbXMullionType").CmbSubItem.Items.Cast<ExGroupComboItem>().First(i => i.Name == "25x100");
                    Find<Button>(m, "btnApply").PerformClick();
                    Find<Button>(m, "btnExit").PerformClick();
                });
                // The button name is used as the toolbar item has it.
                Click(f, "btnDesignMillion");
            });
            Assert.Contains("1", listed);
            var mullions = grid.GetMullionIds().Select(id => (Mullion)doc.GetElement(id)).ToList();
            Assert.Equal(2, mullions.Count);
            // the horizontal (U) line takes the X type, the vertical (V) one the Y type
            Assert.Equal(32, mullions.Single(m => Math.Abs(m.LocationCurve.GetEndPoint(0).Z - m.LocationCurve.GetEndPoint(1).Z) < 1e-9).GetTypeId().IntegerValue);
            Assert.Equal(31, mullions.Single(m => m.LocationCurve.GetEndPoint(0).Z != m.LocationCurve.GetEndPoint(1).Z).GetTypeId().IntegerValue);
        }

        static SegmentLine2D Seg(float x1, float y1, float x2, float y2) => new SegmentLine2D(new PointF(x1, y1), new PointF(x2, y2));

        [Fact]
        public void SegmentsMeetWhereTheyCrossOrTouchAndNotElsewhere()
        {
            var bottom = Seg(0, 0, 100, 0);
            // The vertical segment at x 40 crosses the bottom edge at (40, 0).
            Assert.Equal(new PointF(40, 0), Seg(40, -10, 40, 10).GetIntersectPoint(bottom));
            // Segments that touch only at an endpoint still return that point.
            Assert.Equal(new PointF(100, 0), bottom.GetIntersectPoint(Seg(100, 0, 100, 50)));
            Assert.Null(bottom.GetIntersectPoint(Seg(0, 50, 100, 50)));
            // Lines that would meet past the segment's end at x 150 do not count, so the result is
            // null.
            Assert.Null(bottom.GetIntersectPoint(Seg(150, -10, 150, 10)));
            Assert.True(bottom.UDirection);
            Assert.True(Seg(0, 0, 0, 50).VDirection);
        }

        [Fact]
        public void CellOfTwoUAndTwoVSegmentsCoversItsFourCorneredCell()
        {
            var u = new GridLine2D();
            u.Segments.Add(Seg(0, 0, 100, 0));
            u.Segments.Add(Seg(0, 50, 100, 50));
            var v = new GridLine2D();
            v.Segments.Add(Seg(0, 0, 0, 50));
            v.Segments.Add(Seg(100, 0, 100, 50));
            var panel = new Panel2D(1, 2, u, v, null);
            // The panel built from the two U and two V segments holds six segments, as this count
            // pins.
            Assert.Equal(6, panel.Segments.Count);
            Assert.Equal(new PointF(0, 0), panel.LeftDownPoint);
            // RightDownPoint is (100, 50), the corner opposite LeftDownPoint.
            Assert.Equal(new PointF(100, 50), panel.RightDownPoint);
            // A 1×1 bitmap exists only to supply the Graphics that Region.IsVisible needs.
            using (var image = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(image))
            {
                Assert.True(panel.DisplayRegion.IsVisible(new PointF(10, 10), graphics));
                Assert.True(panel.DisplayRegion.IsVisible(new PointF(90, 40), graphics));
                Assert.True(panel.FactRegion.IsVisible(new PointF(90, 40), graphics));
                Assert.False(panel.DisplayRegion.IsVisible(new PointF(150, 10), graphics));
            }
        }

        [Fact]
        public void PreviewPointsMapOntoTheWallAlongItsDirection()
        {
            // A new matrix maps a point to itself.
            var matrix = new Matrix4();
            Assert.True(matrix.XYZConvert(new XYZ(1, 2, 3)).IsAlmostEqualTo(new XYZ(1, 2, 3)));
            // a wall along +Y: 304.8 mm along it and 609.6 mm up
            matrix.Transfer(new VectorGrid(3000, 200, 0, 1), 1);
            Assert.True(matrix.XYZConvert(new XYZ(304.8, 609.6, 0)).IsAlmostEqualTo(new XYZ(0, 1, 2)));
            // With -1 the same 304.8 mm lands at -1 ft on Y.
            matrix.Transfer(new VectorGrid(3000, 200, 0, 1), -1);
            Assert.True(matrix.XYZConvert(new XYZ(304.8, 0, 0)).IsAlmostEqualTo(new XYZ(0, -1, 0)));
        }

        [Fact]
        public void PolygonDistanceAndColourRules()
        {
            var quad = new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 50), new PointF(0, 50) };
            Assert.True(PublicUtility.CheckPointInPolygon(quad, new PointF(50, 25)));
            Assert.False(PublicUtility.CheckPointInPolygon(quad, new PointF(150, 25)));
            // (50, -1) lies just below the bottom edge, so it is outside.
            Assert.False(PublicUtility.CheckPointInPolygon(quad, new PointF(50, -1)));

            var line = new GridLine2D { FirstPoint3D = new XYZ(0, 10, 0), SecondPoint3D = new XYZ(100, 10, 0) };
            // The point's x of 300 is far past the segment's end and its Z is ignored, yet the
            // distance is still 5. The line is treated as unbounded in plan.
            Assert.Equal(5, PublicUtility.GetDistanceFromPointToLine2D(new XYZ(300, 15, 7), line), 9);
            // (-40, 10) lies on the line's extension, so the distance is 0.
            Assert.Equal(0, PublicUtility.GetDistanceFromPointToLine2D(new XYZ(-40, 10, 0), line), 9);

            var palette = PublicUtility.GetColors(4);
            // The four colours are pairwise distinct.
            Assert.Equal(4, new System.Collections.Generic.HashSet<Color>(palette).Count);
            Assert.Equal(palette[0], PublicUtility.GetOtherColors(palette, -1));
            Assert.DoesNotContain(PublicUtility.GetOtherColors(palette, 3), palette);
        }
    }
}
