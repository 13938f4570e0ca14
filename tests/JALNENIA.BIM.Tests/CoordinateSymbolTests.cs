/*
 * Runs the DrawCoordinateSymbol command in the RevitHost on a small XML model and checks the text
 * note and dashed detail line it draws. Then it runs the command again on a copy with the arrow
 * element type renamed and checks that OK no longer closes the dialog. Picks go into the static
 * PickQueue and dialog answers are registered through AddIns.Answer before host.Run. The command
 * then takes the picks in order and meets the answered form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitToolBox.DrawSysmbol;
using RevitHost;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's coordinate symbol, on a small model.</summary>
    public class CoordinateSymbolTests
    {
        [Fact]
        public void CoordinateSymbolWritesTheDesignXOfThePickedPointAtTheBasePoint()
        {
            // Each run gets its own temporary folder, so repeated runs never write the same model
            // file.
            string dir = Path.Combine(Path.GetTempPath(), "t9s-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string model = Path.Combine(dir, "Site.xml");
            // View 2, a plan on level 1, is the active view. The text type, arrow type and line
            // style are found by name: renaming the arrow type later is enough to change the
            // outcome.
            File.WriteAllText(model, "<model title=\"Site\" activeView=\"2\"><element id=\"1\" class=\"Level\" name=\"Level 1\"/>" +
                "<element id=\"2\" class=\"ViewPlan\" name=\"Level 1\" level=\"1\"/><element id=\"3\" class=\"TextNoteType\" name=\"3.5mm\"/>" +
                "<element id=\"4\" class=\"ElementType\" name=\"6号线头箭\"/><element id=\"5\" class=\"GraphicsStyle\" name=\"细虚线\"/></model>");
            // PickQueue is static, so picks left by earlier tests are cleared before queuing this
            // test's points.
            PickQueue.Clear();
            // The first pick is the base point; its Y of 2 ft is kept by the note and the line.
            PickQueue.Enqueue(new XYZ(0, 2, 0));
            // The second pick has an X of 1000 mm in feet (1000 / 304.8 ≈ 3.2808 ft), which the
            // asserted text shows as 1.00.
            PickQueue.Enqueue(new XYZ(1000 / 304.8, 5, 0));
            Host host = AddIns.Start(model);
            // Design coordinates, two decimals.
            AddIns.Answer<DrawCoordinateSymbolForm>(f =>
            {
                f.Controls.Find("radConStrCoord", true).OfType<RadioButton>().Single().Checked = true;
                f.Controls.Find("cmbSymPre", true).OfType<ComboBox>().Single().SelectedIndex = 2;
                f.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
            });
            // Passing host.Out as the message shows the command's output if the run does not
            // succeed.
            Assert.True(Result.Succeeded == host.Run("DrawCoordinateSymbol"), host.Out.ToString());
            // Single also checks that exactly one note was made.
            TextNote note = new FilteredElementCollector(host.Document()).OfClass(typeof(TextNote)).Cast<TextNote>().Single();
            Assert.Equal("A=1.00", note.Text);
            // At the X of the second pick (the extension point) and the Y of the first (the base point).
            Assert.True(note.Coord.IsAlmostEqualTo(new XYZ(1000 / 304.8, 2, 0)));
            Assert.Equal(HorizontalTextAlignment.Right, note.HorizontalAlignment);
            // The dashed line runs from the base point to that X.
            DetailLine line = new FilteredElementCollector(host.Document()).OfClass(typeof(DetailLine)).Cast<DetailLine>().Single();
            // Both ends have Y 2, so the line is horizontal at the base point's height.
            Assert.True(line.GeometryCurve.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 2, 0)));
            Assert.True(line.GeometryCurve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(1000 / 304.8, 2, 0)));
            Assert.Equal("细虚线", line.LineStyle.Name);

            // Without an arrow type the dialog refuses OK and stays open.
            File.WriteAllText(model, File.ReadAllText(model).Replace("6号线头箭", "其他"));
            host = AddIns.Start(model);
            // This is set only if the dialog is answered a second time.
            bool open = false;
            AddIns.Answer<DrawCoordinateSymbolForm>(f =>
            {
                f.Controls.Find("radConStrCoord", true).OfType<RadioButton>().Single().Checked = true;
                f.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
                // This answer is registered after OK is clicked, so it runs only on a dialog still
                // being shown; it records that and clicks cancel.
                AddIns.Answer<DrawCoordinateSymbolForm>(g =>
                {
                    open = true;
                    g.Controls.Find("btnCanCel", true).OfType<Button>().Single().PerformClick();
                });
            });
            // Cancelling the dialog makes the command return Cancelled rather than Failed.
            Assert.Equal(Result.Cancelled, host.Run("DrawCoordinateSymbol"));
            Assert.True(open);
        }
    }
}
