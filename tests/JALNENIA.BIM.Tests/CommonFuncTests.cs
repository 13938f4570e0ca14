/*
 * Tests RevitCommonLib's configuration lookups, project information, label arithmetic and text
 * note drawing, each against folders and models built inside the test. The configuration test sets
 * the static CommonFunc.SystemInstallPathRAC, and every lookup it checks resolves against that
 * folder. The project test swaps the process-wide SgtUiapp and restores it in a finally block, so
 * other tests see the value they had. The drawing tests load a small XML model and make every
 * change inside a started transaction, committed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Tool;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitCommonLib's configuration lookups, labels and text symbols (CommonFunc, DrawSymbolManagent).</summary>
    public class CommonFuncTests
    {
        /// <summary>
        /// Each call makes a fresh uniquely named temp folder and returns it with a trailing
        /// separator, so callers build paths by plain concatenation such as root + "Config".
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "c2cf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        [Fact]
        public void ConfigFilesAreTheFirstInTheirFoldersAndTheMenuIsNamedByTheConfigFile()
        {
            string root = NewFolder();
            Directory.CreateDirectory(root + "Config");
            Directory.CreateDirectory(root + "XML");
            // System.xml names the menu file, and GetRibbonMenuFile joins that name to the Config
            // folder with a backslash, as the expected value below shows.
            File.WriteAllText(root + "Config/System.xml", "<config><menu>Menu.xml</menu></config>");
            // The DataSet is written with its schema so that the "Fields" table keeps its column
            // even though it has no rows.
            var set = new System.Data.DataSet();
            set.Tables.Add("Tables").Columns.Add("Value");
            set.Tables["Tables"].Rows.Add("CengGaoData");
            set.Tables.Add("Fields").Columns.Add("FieldName");
            set.WriteXml(root + "XML/b.xml", System.Data.XmlWriteMode.WriteSchema);
            // This static is not restored, so it still points at this temp folder after the test
            // ends.
            CommonFunc.SystemInstallPathRAC = root;

            Assert.Equal(new[] { root + "XML/b.xml" }, CommonFunc.GetFilesFromDirectory(root + "XML"));
            // A folder that does not exist gives an empty result rather than an exception.
            Assert.Empty(CommonFunc.GetFilesFromDirectory(root + "none"));
            Assert.Equal(root + "Config/System.xml", CommonFunc.GetConfigFilePath());
            Assert.Equal("CengGaoData", CommonFunc.GetXMLConfigTables().Rows[0]["Value"]);
            Assert.Equal("FieldName", CommonFunc.GetXMLConfigFields().Columns[0].ColumnName);
            Assert.Equal(root + "Config\\Menu.xml", CommonFunc.GetRibbonMenuFile());
        }

        [Fact]
        public void TheProjectIsTheActiveModelsProjectInformation()
        {
            // SgtUiapp is shared process-wide, so it is saved here and put back in finally.
            var saved = SingletonToolForAddIn.ModExFunc.SgtUiapp;
            try
            {
                // With no application set, both the project name and the project id come back
                // null.
                SingletonToolForAddIn.ModExFunc.SgtUiapp = null;
                Assert.Null(CommonFunc.GetProjectName());
                Assert.Null(CommonFunc.GetCurProjectId());

                var doc = new Document();
                // ProjectInformation is changed only inside a started transaction.
                using (var t = new Transaction(doc, "info"))
                {
                    t.Start();
                    doc.ProjectInformation.Name = "Tower";
                    doc.ProjectInformation.Number = "17";
                    t.Commit();
                }
                var uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application("Autodesk Revit 2017", "2017"));
                uiapp.ActiveUIDocument = new UIDocument(doc);
                SingletonToolForAddIn.ModExFunc.SgtUiapp = uiapp;
                Assert.Equal("Tower", CommonFunc.GetProjectName());
                Assert.Equal("17", CommonFunc.GetCurProjectId());
            }
            finally
            {
                SingletonToolForAddIn.ModExFunc.SgtUiapp = saved;
            }
        }

        [Fact]
        public void LabelsSplitIntoLevelAndLetterAndCountOnwards()
        {
            // For "B12" the asserts expect level 12, letter 2, start part "BB" and upper case.
            LzLableStruct label = CommonFunc.GetLzLableStruct("B12");
            Assert.Equal(12, label.Level);
            Assert.Equal(2, label.Letter);
            Assert.Equal("BB", label.StartPart);
            Assert.True(label.IsUpper);
            // Counting up: "E3" plus 2 gives "E5".
            Assert.Equal("E5", CommonFunc.GetLableAddOrMinus("E3", true, 2, false));
            Assert.Equal("A2", CommonFunc.GetLable(false, 3, "AB", true));
            // Index 28 gives "1A" and index 27 gives "1", while GetIndex maps "1A" to 27 and "T12"
            // to 12.
            Assert.Equal("1A", CommonFunc.GetLable(false, 28, null, true));
            Assert.Equal("1", CommonFunc.GetLable(false, 27, null, true));
            Assert.Equal(27, CommonFunc.GetIndex("1A"));
            Assert.Equal(12, CommonFunc.GetIndex("T12"));
        }

        /// <summary>A plan with a text note type (id 3) and an arrowhead type (id 4).</summary>
        static Document Model()
        {
            // Active view 2 is a plan on level 1; id 3 is the text note type and id 4 the
            // arrowhead type used below.
            string path = NewFolder() + "m.xml";
            File.WriteAllText(path, "<model activeView=\"2\"><element id=\"1\" class=\"Level\" name=\"Level 1\"/>" +
                "<element id=\"2\" class=\"ViewPlan\" name=\"Level 1\" level=\"1\"/>" +
                "<element id=\"3\" class=\"TextNoteType\" name=\"3.5mm\"/><element id=\"4\" class=\"ElementType\" name=\"Arrow\"/></model>");
            return Document.Load(path);
        }

        [Fact]
        public void TextIsPlacedBesideThePickedPointByStyleSideAndLocality()
        {
            Document doc = Model();
            var type = (TextNoteType)doc.GetElement(new ElementId(3));
            using (var t = new Transaction(doc, "text"))
            {
                t.Start();
                XYZ p2 = XYZ.Zero, rightTop = new XYZ(5, 5, 0), leftBelow = new XYZ(-5, -5, 0);
                // The text is stored with "∅" replaced by "Ø"; with the second point to the upper
                // right, the note sits 0.5 above p2, left aligned and vertically centred.
                TextNote above = DrawSymbolManagent.CreateTextNote(doc, p2, rightTop, TextAlignStyle.VerticalAndLevel, "∅20", type, TextLocality.None);
                Assert.Equal("Ø20", above.Text);
                Assert.True(above.Coord.IsAlmostEqualTo(new XYZ(0, 0.5, 0)));
                Assert.Equal(HorizontalTextAlignment.Left, above.HorizontalAlignment);
                Assert.Equal(VerticalTextAlignment.Middle, above.VerticalAlignment);

                // Below locality moves the same note to 1 under p2.
                TextNote below = DrawSymbolManagent.CreateTextNote(doc, p2, rightTop, TextAlignStyle.VerticalAndLevel, "A", type, TextLocality.Below);
                Assert.True(below.Coord.IsAlmostEqualTo(new XYZ(0, -1, 0)));

                // Oxbow style toward the lower left puts the note 0.5 under p2 with right and top
                // alignment.
                TextNote oxbow = DrawSymbolManagent.CreateTextNote(doc, p2, leftBelow, TextAlignStyle.OxbowType, "A", type, TextLocality.None);
                Assert.True(oxbow.Coord.IsAlmostEqualTo(new XYZ(0, -0.5, 0)));
                Assert.Equal(HorizontalTextAlignment.Right, oxbow.HorizontalAlignment);
                Assert.Equal(VerticalTextAlignment.Top, oxbow.VerticalAlignment);

                // Vertical style places the note 1 along x from p2.
                TextNote vertical = DrawSymbolManagent.CreateTextNote(doc, p2, leftBelow, TextAlignStyle.VerticalType, "A", type, TextLocality.None);
                Assert.True(vertical.Coord.IsAlmostEqualTo(new XYZ(1, 0, 0)));

                XYZ p3 = leftBelow;
                // With p2 at the origin, p3 (-5,-5,0) comes back as (5,5,0).
                DrawSymbolManagent.CalculateNewPoint(doc.ActiveView, p2, ref p3);
                Assert.True(p3.IsAlmostEqualTo(new XYZ(5, 5, 0)));

                // The width is reset to 0.01 before each call so the assert shows only the width
                // the method sets.
                below.Width = 0.01;
                DrawSymbolManagent.SetTextNoteWidth(doc.ActiveView, below, "AB/nCD");
                Assert.Equal(0.04, below.Width, 9);
                below.Width = 0.01;
                // Passing true here gives width 0.06 and also moves the note by -0.03 in x, half
                // that width.
                DrawSymbolManagent.SetTextNoteWidth(doc.ActiveView, below, "ABCD", true);
                Assert.Equal(0.06, below.Width, 9);
                Assert.True(below.Coord.IsAlmostEqualTo(new XYZ(-0.03, -1, 0)));
                t.Commit();
            }
        }

        [Fact]
        public void LeaderTextGetsACopiedTypeOnceAndTwoLeadersToThePickedPoints()
        {
            Document doc = Model();
            Element arrow = doc.GetElement(new ElementId(4));
            using (var t = new Transaction(doc, "leader"))
            {
                t.Start();
                XYZ end = new XYZ(2, 2, 0), elbow = new XYZ(3, 3, 0);
                // The note gets a new type named after its text, with the size, arrowhead and
                // width scale asserted below, and two leaders, both ending at end and bending at
                // elbow.
                TextNote note = DrawSymbolManagent.CreateTextNoteWithLeader(doc, "引线", arrow, end, elbow, new XYZ(4, 3, 0));
                var type = (TextNoteType)doc.GetElement(note.GetTypeId());
                Assert.Equal("引线", type.Name);
                Assert.Equal(2.5 / 304.8 * 3.28084, type.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 12);
                Assert.Equal(arrow.Id, type.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).AsElementId());
                Assert.Equal(0.7, type.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble(), 12);
                Assert.Equal(HorizontalTextAlignment.Center, note.HorizontalAlignment);
                Assert.Equal(2, note.LeaderCount);
                Assert.All(note.GetLeaders(), l => Assert.True(l.End.IsAlmostEqualTo(end) && l.Elbow.IsAlmostEqualTo(elbow)));

                // Calling again with the same text reuses the type named "引线", so only two text
                // note types exist: the model's "3.5mm" one and that one.
                DrawSymbolManagent.CreateTextNoteWithLeader(doc, "引线", arrow, end, elbow, XYZ.Zero);
                var types = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();
                Assert.Equal(2, types.Count);

                // A new type gets the requested size and no arrowhead; asking again with a name
                // already in the list returns that type as it is, even with size 0.5.
                TextNoteType big = DrawSymbolManagent.CreateLZTextNoteType(types, 0.02, "5mm");
                Assert.Equal(0.02, big.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 12);
                Assert.Equal(ElementId.InvalidElementId, big.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).AsElementId());
                Assert.Same(big, DrawSymbolManagent.CreateLZTextNoteType(new List<TextNoteType> { types[0], big }, 0.5, "5mm"));

                var combo = new AutoSizeComboBox();
                // The types are passed with "引线" first, yet the combo box lists "3.5mm" first.
                DrawSymbolManagent.IntialTextNoteType(new List<TextNoteType> { types[1], types[0] }, combo);
                Assert.Equal(new[] { "3.5mm", "引线" }, combo.Items.Cast<TextNoteType>().Select(x => x.Name));
                t.Commit();
            }
            // On a fresh Document with no transaction started, creating the leader type throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => DrawSymbolManagent.CreateLeaderTxtNotType(arrow, new Document(), "x"));
        }
    }
}
