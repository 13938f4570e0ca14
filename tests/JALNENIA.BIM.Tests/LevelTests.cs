using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib.Tool;
using JALNENIA.BIM.RevitToolBox;
using RevitHost;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>
    /// The storey table (DrawLevel) that makes levels, its checks of heights and names, the level naming
    /// (LevelSet) and the rename-levels window. DrawLevel embeds the ActiveX DXF viewer, which Mono can't host: the
    /// tests take the viewer out before showing the table, and do what CommandDrawLevel does after the table's OK.
    /// </summary>
    public class LevelTests
    {
        const double Metre = 1 / 0.3048;

        /// <summary>The first failure inside an answer: the form is closed, and the test rethrows it after the window.</summary>
        Exception failure;

        void Answer<T>(Action<T> action) where T : Form =>
            AddIns.Answer<T>(f =>
            {
                try { action(f); }
                catch (Exception e) { failure = failure ?? e; f.Close(); }
            });

        void Rethrow()
        {
            if (failure != null)
                throw new Exception("in the window", failure);
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>A key typed into a text box (its KeyPress handlers run).</summary>
        static void Type(TextBox box, string text, char key)
        {
            box.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs(key) });
        }

        /// <summary>A value typed into a cell of the table.</summary>
        static void Edit(DataGridView grid, int row, int column, string text)
        {
            grid.CancelEdit();
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        /// <summary>Rows of the table: name, storey height, elevation.</summary>
        static List<string> Rows(DrawLevel form) => form.LzDGVLevel.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToList();

        /// <summary>The host, with its session set as a command sets it before its window opens.</summary>
        static Host Start()
        {
            var host = AddIns.Start();
            SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            return host;
        }

        /// <summary>Opens the storey table on the host's document, as CommandDrawLevel does, without the viewer.</summary>
        DialogResult ShowTable(DrawLevel form, Action<DrawLevel> answer)
        {
            Control viewer = form.Controls.Find("axLz_LevelView", true)[0];
            viewer.Parent.Controls.Remove(viewer);
            Answer(answer);
            var result = form.ShowDialog();
            Rethrow();
            return result;
        }

        static List<Level> Levels(Document doc) =>
            new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();

        [Fact]
        public void TheStoreyTableMakesTheLevels()
        {
            var host = Start();
            Document doc = host.Document();
            using (var form = new DrawLevel())
            {
                var result = ShowTable(form, f =>
                {
                    // The project's level is the first row; three storey heights make three more levels.
                    Assert.Equal(new[] { "Level 1 3 0" }, Rows(f));
                    // A height clicked in the list goes in where the click into the text left the caret, replacing nothing.
                    // (The first cell's edit is left first: Mono's editing control starts empty.)
                    var story = Find<TextBox>(f, "txt_Story");
                    var list = Find<ListBox>(f, "lstCenGao");
                    f.LzDGVLevel.CancelEdit();
                    story.Focus();
                    story.Text = "3,,4";
                    story.SelectionStart = 2;
                    typeof(DrawLevel).GetMethod("txt_Story_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { story, null });
                    list.Focus();
                    list.SelectedIndex = 1;
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 20, 0) });
                    Assert.Equal("3,2.9,4", story.Text);
                    Type(Find<TextBox>(f, "txt_Story"), "3,3.5,4", '\r');
                    Assert.Equal(new[] { "Level 1 3 0", "2F 3.5 3", "3F 4 6.5", "4F 3 10.5" }, Rows(f));
                    // Fewer heights take the top rows away; names follow the level text.
                    Type(Find<TextBox>(f, "txt_Story"), "3,3.5", '\r');
                    Type(Find<TextBox>(f, "txt_Level"), "首层,二层,三层", '\r');
                    Assert.Equal(new[] { "首层 3 0", "二层 3.5 3", "三层 4 6.5" }, Rows(f));
                    Find<Button>(f, "btn_OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);

                var created = form.CreateLevels(doc);
                Assert.Equal(2, created.Count);
                var levels = Levels(doc);
                Assert.Equal(new[] { "首层", "二层", "三层" }, levels.Select(l => l.Name));
                Assert.Equal(new[] { 0, 3 * Metre, 6.5 * Metre }, levels.Select(l => l.Elevation), new ToleranceComparer());

                // The same table again finds its levels by elevation (to the millimetre its rows show) and makes none.
                using (var t = new Transaction(doc, "move"))
                {
                    t.Start();
                    levels[1].Elevation += 0.0004 / 0.3048;
                    t.Commit();
                }
                Assert.Empty(form.CreateLevels(doc));
                Assert.Equal(3, Levels(doc).Count);
            }
        }

        [Fact]
        public void TheTableRefusesBadHeightsAndNames()
        {
            var host = Start();
            using (var form = new DrawLevel())
            {
                ShowTable(form, f =>
                {
                    var story = Find<TextBox>(f, "txt_Story");
                    var level = Find<TextBox>(f, "txt_Level");
                    Type(story, "3,3.5", '\r');
                    // A key typed after a height that is no positive number puts back the last good text.
                    Type(story, "3,3.5", '4');
                    foreach (var bad in new[] { "3,-2", "3,0", "3,x" })
                    {
                        Type(story, bad, '1');
                        Assert.Equal("3,3.5", story.Text);
                    }
                    // The height being typed (an empty last item) is no error.
                    Type(story, "3,", '2');
                    Assert.Equal("3,", story.Text);

                    Type(level, "A,B,C", 'x');
                    foreach (var bad in new[] { "A,A", "A,B:1", "A,,C" })
                    {
                        Type(level, bad, 'x');
                        Assert.Equal("A,B,C", level.Text);
                    }
                    Assert.Equal(new[] { "Level 1 3 0", "2F 3.5 3", "3F 3 6.5" }, Rows(f));

                    // In the table, a storey height that is no positive number keeps the cell; a good one moves the
                    // levels above it, and the rows take the names of the level text again.
                    var grid = f.LzDGVLevel;
                    Edit(grid, 1, 1, "0");
                    try { grid.CurrentCell = grid[2, 1]; } catch (InvalidOperationException) { }
                    Assert.Equal(1, grid.CurrentCell.RowIndex);
                    Edit(grid, 1, 1, "4");
                    grid.CurrentCell = grid[2, 1];
                    Assert.Equal(new[] { "A 3 0", "B 4 3", "C 3 7" }, Rows(f));
                    // A left click on a cell gets the grid's own mouse-up work when the button is let go (its CellMouseUp there).
                    string up = null;
                    grid.CellMouseUp += (s, e) => up = e.RowIndex + "," + e.ColumnIndex;
                    var cell = grid.GetCellDisplayRectangle(0, 2, false);
                    var at = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                    foreach (var on in new[] { "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { at });
                    Assert.Equal("2,0", up);
                    // Enter on the first row's elevation shows it in a tip, with no row before it to add.
                    grid.CancelEdit();
                    grid.CurrentCell = grid[0, 2];
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Enter) });
                    Application.OpenForms.OfType<TipWindow>().Single().Close();
                    f.Close();
                });
            }
        }

        [Fact]
        public void LevelSetNamesTheTableRowsByTheRule()
        {
            var host = Start();
            using (var form = new DrawLevel())
            {
                ShowTable(form, f =>
                {
                    Type(Find<TextBox>(f, "txt_Story"), "3,3", '\r');
                    Answer<LevelSet>(set =>
                    {
                        var list = Find<ListView>(set, "lvwLevels");
                        // Highest first; the two lower levels are checked.
                        Assert.Equal(new[] { "6", "3", "0" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                        list.Items[1].Checked = list.Items[2].Checked = true;
                        Find<TextBox>(set, "tbPrefixion").Text = "B";
                        Find<TextBox>(set, "tbPostfix").Text = "层";
                        Find<Button>(set, "btnPreview").PerformClick();
                        Find<Button>(set, "btnOk").PerformClick();
                    });
                    Find<Button>(f, "btnLevelNameSet").PerformClick();
                    Assert.Equal(new[] { "B一A层 3 0", "B二A层 3 3", "3F 3 6" }, Rows(f));
                    Assert.Equal("B一A层,B二A层,3F", Find<TextBox>(f, "txt_Level").Text);
                    f.Close();
                });
            }
        }

        [Fact]
        public void RenameLevelsRenamesTheCheckedLevelsByTheRule()
        {
            var host = Start();
            Document doc = host.Document();
            using (var t = new Transaction(doc, "levels"))
            {
                t.Start();
                Level.Create(doc, 10).Name = "L2";
                Level.Create(doc, 20).Name = "L3";
                t.Commit();
            }
            var levels = Levels(doc);
            using (var form = new ReNameLevelsForm(levels.AsEnumerable().Reverse().Select(l => new LzLevel(l)).ToList()))
            using (var t = new Transaction(doc, "rename"))
            {
                t.Start();
                Answer<ReNameLevelsForm>(f =>
                {
                    var list = Find<ListView>(f, "lvwLevels");
                    list.Items[1].Checked = list.Items[2].Checked = true;
                    Find<TextBox>(f, "tbPostfix").Text = "层";
                    Find<Button>(f, "btnPreview").PerformClick();
                    Assert.Equal(new[] { "L3", "二A层", "一A层" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                    Find<Button>(f, "btnOk").PerformClick();
                });
                var result = form.ShowDialog();
                Rethrow();
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(2, form.SelectLevels.Count);
                t.Commit();
            }
            Assert.Equal(new[] { "一A层", "二A层", "L3" }, Levels(doc).Select(l => l.Name));
        }

        [Fact]
        public void LevelSpanSetRunsAndChangesNothing()
        {
            var host = Start();
            Assert.Equal(Result.Succeeded, host.Run("LevelSpanSet"));
            Assert.Equal(new[] { "Level 1" }, Levels(host.Document()).Select(l => l.Name));
        }

        class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double d) => 0;
        }
    }
}
