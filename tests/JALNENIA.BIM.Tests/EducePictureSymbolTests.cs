/*
 * Runs the DrawEduceSymbol and DrawPictureNameSymbol commands on a plan model and checks the
 * notes, leaders, group and detail lines they make. Start writes the model, queues the given picks
 * and starts the host. Each test registers its dialog answer before host.Run, so the form is
 * filled in and confirmed when the command shows it. Note finds a note by its exact text. The
 * expected positions are worked out in feet from millimetre offsets and the layout's unit.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RevitHost;
using RevitToolBox;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's educe (特性编排) and picture-name symbols, on a plan view with two text types and three arrow heads.</summary>
    public class EducePictureSymbolTests
    {
        /// <summary>
        /// The queue is cleared first, so the command takes exactly these points, in the order
        /// given.
        /// </summary>
        static Host Start(params XYZ[] picks)
        {
            string dir = Path.Combine(Path.GetTempPath(), "t9c-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Plan.xml");
            // Each of the three arrow element types gets this same ARROW_TYPE parameter.
            string arrow = "<param name=\"Arrow Style\" bip=\"ARROW_TYPE\" type=\"Integer\" value=\"0\"/>";
            File.WriteAllText(path, "<model title=\"Plan\" activeView=\"400\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"/><element id=\"400\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/>" +
                "<element id=\"500\" class=\"TextNoteType\" name=\"1.2mm HZ\"/><element id=\"501\" class=\"TextNoteType\" name=\"3.5mm\"/>" +
                "<element id=\"600\" class=\"ElementType\" name=\"实心箭头30度\">" + arrow + "</element>" +
                "<element id=\"601\" class=\"ElementType\" name=\"非闭合斜记号 3/32\">" + arrow + "</element>" +
                "<element id=\"602\" class=\"ElementType\" name=\"开口30度\">" + arrow + "</element></model>");
            PickQueue.Clear();
            foreach (XYZ p in picks) PickQueue.Enqueue(p);
            return AddIns.Start(path);
        }

        /// <summary>
        /// Single throws when no note or more than one note has the text, so each lookup also
        /// checks uniqueness.
        /// </summary>
        static TextNote Note(Document doc, string text) =>
            new FilteredElementCollector(doc).OfClass(typeof(TextNote)).Cast<TextNote>().Single(n => n.Text == text);

        [Fact]
        public void EduceSymbolGroupsTheSymbolWithItsNoteAndLeadsAnotherToTheSecondPoint()
        {
            // The first point places the symbol; the second is where the leader note goes.
            var host = Start(new XYZ(0, 0, 0), new XYZ(10, 5, 0));
            AddIns.Answer<DrawEduceSymbolForm>(f =>
            {
                // The prefix "A" and the symbol "1" make the text "A1" asserted below.
                f.Controls.Find("txtPreFix", true)[0].Text = "A";
                f.Controls.Find("txtSymbols", true)[0].Text = "1";
                ((ComboBox)f.Controls.Find("cmbTextType", true)[0]).SelectedItem = "3.5mm";
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            });
            Assert.True(Result.Succeeded == host.Run("DrawEduceSymbol"), host.Out.ToString());
            Document doc = host.Document();
            var notes = new FilteredElementCollector(doc).OfClass(typeof(TextNote)).Cast<TextNote>().ToList();
            // The symbol at the first point and the second note 0.375 ft (width factor 1) towards the second point, both of the chosen type.
            TextNote symbol = notes.First(n => n.Text == "A1"), person = Note(doc, "绘制为： ");
            Assert.True(symbol.Coord.IsAlmostEqualTo(XYZ.Zero));
            Assert.True(person.Coord.IsAlmostEqualTo(new XYZ(0.375, 0, 0)));
            Assert.Equal("3.5mm", person.Symbol.Name);
            Group group = new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>().Single();
            // The expected array lists the symbol first, so, after ordering by integer id, the
            // symbol must have the lower id; Distinct drops repeated member ids.
            Assert.Equal(new[] { symbol.Id, person.Id }, group.GetMemberIds().Distinct().OrderBy(i => i.IntegerValue));
            // The leader note sits 8 widths and 30 mm past the second point; its leader ends at the first point.
            TextNote lead = notes.Single(n => n.Text == "A1" && n.Id != symbol.Id);
            // 8 × 25.4 / 304.8 = 0.6667 ft plus 30 / 304.8 = 0.0984 ft, so the note sits at X ≈
            // 10.7651 ft and Y 5.
            Assert.True(lead.Coord.IsAlmostEqualTo(new XYZ(10 + 8 * 25.4 / 304.8 + 30 / 304.8, 5, 0)));
            Assert.True(lead.GetLeaders().Single().End.IsAlmostEqualTo(XYZ.Zero));
            // The elbow sits on the note's own point, so the leader runs straight from the note to
            // the first pick.
            Assert.True(lead.GetLeaders().Single().Elbow.IsAlmostEqualTo(lead.Coord));
        }

        [Fact]
        public void PictureNameSymbolDrawsTheSingleColumnLayoutAtThePickedPoint()
        {
            var host = Start(new XYZ(1, 2, 0));
            AddIns.Answer<DrawPictureNameSymbolForm>(f =>
            {
                ((ComboBox)f.Controls.Find("cmbTextType", true)[0]).SelectedItem = "3.5mm";
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            });
            Assert.True(Result.Succeeded == host.Run("DrawPictureNameSymbol"), host.Out.ToString());
            Document doc = host.Document();
            // Height 5 at scale 100 with width factor 1: the layout's unit is 5 - 151/304.8 ft.
            double unit = 5 - 100 * 1.5 / 304.8 - 1 / 304.8;
            TextNote name = Note(doc, "单列式");
            // With unit ≈ 4.5046, the name note sits at about (48.298, 56.506).
            Assert.True(name.Coord.IsAlmostEqualTo(new XYZ(1 + unit * 10.5 + 0.00001, 2 + unit * 12.1, 0)));
            // The elbow's Y is 2 + unit × (4 − 3.375) = 2 + 0.625 × 4.5046 ≈ 4.815, and its X is 1
            // + 10 × unit ≈ 46.046.
            Assert.True(name.GetLeaders().Single().Elbow.IsAlmostEqualTo(new XYZ(1 + unit * 10, 2 + unit * 4 - unit * 3.375, 0)));
            // Each of the four texts must appear in exactly one note, and all of them use the
            // chosen text type.
            foreach (string text in new[] { "T", "S", "W", "图框名称(单列式).T.S.W.Wo" }) Assert.Equal("3.5mm", Note(doc, text).Symbol.Name);
            Assert.Equal(3, new FilteredElementCollector(doc).OfClass(typeof(DetailLine)).GetElementCount());
        }
    }
}
