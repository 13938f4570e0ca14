/*
 * Tests RevitToolBox's help, new-project, file-path and system-settings commands, and the helpers
 * that RevitToolBox shares. These helpers are query-condition text, Chinese numeral conversion, a
 * point comparer, an image button bar and a selection filter. UI tests run through Answering,
 * which starts a WinForms Timer on the test thread before the command opens its dialogs. A
 * WinForms Timer ticks only while its thread pumps messages, so the forms are answered while the
 * command's own modal dialogs run their message loops. On each tick, message boxes are recognised
 * by their private msgbox_text field, their text is recorded and they are closed. Other visible
 * forms go to the test's handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitToolBox;
using JALNENIA.BIM.RevitToolBox.HelpForm;
using RevitHost;
using RevitToolBox.RFDB;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's help, new project, path and system settings, and the helpers RevitToolBox shares.</summary>
    public class ToolBoxGeneralTests
    {
        static string NewFolder()
        {
            // A new uniquely named temp folder on each call, so each test works on files no other
            // test sees.
            string dir = Path.Combine(Path.GetTempPath(), "t1-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs the action while a timer (a person at the screen) closes each message box, keeping its text,
        /// and hands every other visible form to the handler at each tick; a form that the handler does not take is closed.</summary>
        static T Answering<T>(Func<T> action, Func<Form, bool> handler, List<string> messages)
        {
            // The timer checks the open forms every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Hidden forms are skipped: only what is on screen gets answered.
                    if (!form.Visible) continue;
                    // Read by reflection. Forms without this private field give null and are
                    // passed to the handler instead.
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    if (text != null) { messages.Add(text); form.Close(); }
                    else if (!handler(form)) form.Close();
                }
            };
            timer.Start();
            // The timer is stopped and disposed in finally, even when the action throws.
            try { return action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Runs the command by name under Answering and returns the command's Result.
        /// </summary>
        static Result RunAnswering(Host host, string command, Func<Form, bool> handler, List<string> messages) =>
            Answering(() => host.Run(command), handler, messages);

        /// <summary>Tool forms take Revit's main window from the session of the last command, as when a command opens them.</summary>
        static void Session() => RevitCommonLib.Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = AddIns.Start().UIApplication;

        /// <summary>Clicks the button after the timer's turn, so that a message box it opens is answered by the next turn.</summary>
        static void Click(Form form, string button) => form.BeginInvoke(new Action(() => Find<Button>(form, button).PerformClick()));

        /// <summary>
        /// Searches all nested controls and takes the first match. A missing name throws because
        /// index 0 does not exist.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        [Fact]
        public void HelpShowsTheHelpPageBesideTheSharedParametersFileOrSaysWhichPathItChecked()
        {
            string dir = NewFolder();
            var host = AddIns.Start();
            // The help page is looked up in Help\ToolboxHelp.html inside the folder of the shared
            // parameters file.
            host.UIApplication.Application.SharedParametersFilename = Path.Combine(dir, "sp.txt");
            var messages = new List<string>();

            // No help page: the user is told the path that was checked.
            Assert.Equal(Result.Succeeded, RunAnswering(host, "Help", f => false, messages));
            Assert.Single(messages);
            // The only message so far holds the full path that was checked.
            Assert.Contains(Path.Combine(dir, "Help\\ToolboxHelp.html"), messages[0]);

            Directory.CreateDirectory(Path.Combine(dir, "Help"));
            File.WriteAllText(Path.Combine(dir, "Help", "ToolboxHelp.html"),
                "<html><head><title>帮助</title><style>p{}</style></head><body><h1>轴网</h1><p>绘制 &amp; 编辑</p></body></html>");
            string shown = null;
            Assert.Equal(Result.Succeeded, RunAnswering(host, "Help", f =>
            {
                if (!(f is ToolHelpWin)) return false;
                shown = f.Controls.OfType<TextBox>().Single().Text;
                f.Close();
                return true;
            }, messages));
            // The window shows the title, the heading and the paragraph, one per line. The style
            // content is dropped and &amp; is decoded to &.
            Assert.Equal("帮助\r\n轴网\r\n绘制 & 编辑", shown);
            // Still one message: the second run, with the page present, showed no message box.
            Assert.Single(messages);
        }

        [Fact]
        public void ProjectNewMakesAProjectFromTheTemplateAndSavesIt()
        {
            string dir = NewFolder();
            string template = Path.Combine(dir, "template.xml");
            File.WriteAllText(template, "<model title=\"T\"><element id=\"5\" class=\"Level\" name=\"Storey 0\"/></model>");
            string project = Path.Combine(dir, "new.rvt");
            var host = AddIns.Start();
            var messages = new List<string>();
            // The handler steps through the dialog. At step 0 it enters a template that does not
            // exist. At step 1 it waits until the failure message has been recorded, then enters
            // the real template. At step 2 it does nothing more, and closing the dialog is left to
            // the command.
            int step = 0;
            bool savedOnFailure = true;

            Assert.Equal(Result.Succeeded, RunAnswering(host, "ProjectNew", f =>
            {
                if (!(f is NewProject)) return false;
                if (step == 0)
                {
                    // First a template that does not exist: the dialog says so and stays open.
                    step = 1;
                    Find<TextBox>(f, "txtTemplate").Text = Path.Combine(dir, "none.xml");
                    Find<TextBox>(f, "txtProjectFile").Text = project;
                    Click(f, "btnOK");
                }
                else if (step == 1 && messages.Count == 1)
                {
                    step = 2;
                    // Records whether a failed attempt had already written the project file, and
                    // the test requires that it had not.
                    savedOnFailure = File.Exists(project);
                    Find<TextBox>(f, "txtTemplate").Text = template;
                    Click(f, "btnOK");
                }
                return true;
            }, messages));
            Assert.False(savedOnFailure);
            Assert.Single(messages);
            Assert.Contains("新建项目失败", messages[0]);
            // The title comes from the file name "new.rvt", and the levels come from the template,
            // so the template's single level is copied.
            var made = Document.Load(project);
            Assert.Equal("new", made.Title);
            Assert.Equal(new[] { "Storey 0" }, new FilteredElementCollector(made).OfClass(typeof(Level)).Select(l => l.Name));
            // The open model is not touched.
            Assert.Equal("Project1", host.Document().Title);
        }

        [Fact]
        public void FilePathSetIsNeverAvailable()
        {
            var host = AddIns.Start();
            string message;
            // The command returns Cancelled with the message "not available" and opens no form.
            Assert.Equal(Result.Cancelled, host.Run("FilePathSet", out message));
            Assert.Equal("not available", message);
        }

        [Fact]
        public void SystemSettingsReadTheFieldMapAndReportWhenNoTableIsLoaded()
        {
            string map = Path.Combine(NewFolder(), "map.xml");
            File.WriteAllText(map, "<OleDbMaps><OleDbMap><Field DispName=\"名称\">LZName</Field><Field DispName=\"值\">LZValue</Field></OleDbMap></OleDbMaps>");
            Session();
            var messages = new List<string>();
            // XmlFile is set before ShowDialog runs. The ShowDialog method group is passed as the
            // action, and f => false closes the form on the first tick.
            using (var form = new FrmSystemSet { XmlFile = map })
                Answering(form.ShowDialog, f => false, messages);
            // The form opens on an empty data set: binding the grid to its first table fails and is shown.
            Assert.Single(messages);
            // The field map is a private static dictionary from column name to display name,
            // filled from the XML.
            var fields = (Dictionary<string, string>)typeof(FrmSystemSet).GetField("m_fielsMap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("名称", fields["LZName"]);
            Assert.Equal("值", fields["LZValue"]);
        }

        [Fact]
        public void QueryConditionsQuoteTextDoubleApostrophesAndMatchNulls()
        {
            var table = new DataTable();
            table.Columns.Add("LZName", typeof(string));
            // The column name holds a "]", which must be doubled inside the brackets, as the
            // expected text shows.
            table.Columns.Add("Sort]Index", typeof(int));
            table.Columns.Add("Public", typeof(bool));
            table.Columns.Add("Remark", typeof(string));
            table.Columns.Add("Scale", typeof(double));
            var row = table.Rows.Add("O'Brien", 3, true, null, 1.5);
            // Conditions follow column order and are joined with AND. Text is quoted with
            // apostrophes doubled, the bool is written as True, the null gives IS NULL and the
            // double is written as 1.5.
            Assert.Equal("[LZName] = 'O''Brien' AND [Sort]]Index] = 3 AND [Public] = True AND [Remark] IS NULL AND [Scale] = 1.5",
                RfaQueryWhere.FromDataRow(row, table.Columns));
        }

        [Theory]
        [InlineData(0, "零")]
        [InlineData(12, "十二")]
        [InlineData(10010, "一万零一十")]
        [InlineData(-30, "负三十")]
        public void ChineseNumeralsConvertBothWays(int number, string chinese)
        {
            Assert.Equal(chinese, number.ParseToChinese());
            // Negative numbers are checked only from number to Chinese. ParseToNum is tested on
            // non-negative values only.
            if (number >= 0) Assert.Equal(number, chinese.ParseToNum());
        }

        [Fact]
        public void ChineseNumeralsStepAndRejectOtherCharacters()
        {
            Assert.Equal("二十", "十九".ChineseNumAddOne());
            Assert.Equal("九", "十".ChineseNumMinusOne());
            // Subtracting one from 零 gives 零 again, not a negative numeral.
            Assert.Equal("零", "零".ChineseNumMinusOne());
            Assert.Equal(2000, "两千".ParseToNum());
            // Assert.Throws needs the exact type System.Exception, so a subclass thrown for a
            // non-numeral character would fail this test.
            Assert.Throws<Exception>(() => "十A".ParseToNum());
        }

        [Fact]
        public void PointsEqualToEightDecimalsAreOnePoint()
        {
            IEqualityComparer<XYZ> comparer = new RvtXYZEqComparer();
            // 1e-10 vanishes when rounded to eight decimals, but 1e-6 does not, so Distinct keeps
            // two points.
            var points = new[] { new XYZ(1, 2, 3), new XYZ(1 + 1e-10, 2, 3), new XYZ(1, 2, 3 + 1e-6) };
            Assert.Equal(2, points.Distinct(comparer).Count());
            Assert.True(comparer.Equals(points[0], points[1]));
            // Equal points must also hash the same, or Distinct could keep both of them.
            Assert.Equal(comparer.GetHashCode(points[0]), comparer.GetHashCode(points[1]));
            Assert.False(comparer.Equals(points[0], points[2]));
        }

        [Fact]
        public void ImageListButtonsSelectTheClickedButtonByIndexAndImageName()
        {
            var images = new ImageList();
            images.Images.Add("iglBeam", new System.Drawing.Bitmap(16, 16));
            images.Images.Add("iglZone", new System.Drawing.Bitmap(16, 16));
            // ButtonCount is set after ImageList, and the buttons are then reached through the
            // bar's indexer.
            using (var bar = new ImageListButton { ButtonSize = 16, ImageList = images, ButtonCount = 2 })
            {
                var seen = new List<string>();
                bar.Click += (s, e) => seen.Add(e.Index + ":" + bar.SelectNo + ":" + bar.CheckedString);
                Assert.Equal("", bar.CheckedString);
                bar[1].PerformClick();
                // One click gives index 1 and SelectNo 1, and CheckedString is the key of the
                // second image.
                Assert.Equal(new[] { "1:1:iglZone" }, seen);
                Assert.NotEqual(bar[0].BackColor, bar[1].BackColor);
                // GenNoSelect returns the bar itself with SelectNo reset to -1, its checked string
                // cleared and the two button colours made equal again.
                Assert.Equal(-1, bar.GenNoSelect().SelectNo);
                Assert.Equal("", bar.CheckedString);
                Assert.Equal(bar[0].BackColor, bar[1].BackColor);
            }
        }

        [Fact]
        public void SelectionFilterAllowsItsCategoriesOrWhatThePredicateAllows()
        {
            string model = Path.Combine(NewFolder(), "m.xml");
            File.WriteAllText(model, "<model><element id=\"5\" class=\"Wall\" category=\"OST_Walls\"/><element id=\"6\" class=\"ModelLine\" category=\"OST_Lines\"/></model>");
            var doc = Document.Load(model);
            Element wall = doc.GetElement(new ElementId(5)), line = doc.GetElement(new ElementId(6));

            // Allows only elements in the Walls category, so the model line is refused.
            var byCategory = new SelectionFilter<Element>(doc, BuiltInCategory.OST_Walls);
            Assert.True(byCategory.AllowElement(wall));
            Assert.False(byCategory.AllowElement(line));

            // With a predicate in place of a category, only what the predicate accepts is allowed.
            var byPredicate = new SelectionFilter<Element>(doc, e => e is ModelLine);
            Assert.False(byPredicate.AllowElement(wall));
            Assert.True(byPredicate.AllowElement(line));

            // A validator with errors refuses every element.
            var validator = new RevitCommonLib.ControlValidator();
            validator.AddControlError("no level", typeof(RevitCommonLib.RequiredError));
            // One recorded error is enough for the validator-based filter to refuse a wall that
            // its category alone would allow.
            Assert.False(new SelectionFilter<Element>(doc, validator, BuiltInCategory.OST_Walls).AllowElement(wall));
        }
    }
}
