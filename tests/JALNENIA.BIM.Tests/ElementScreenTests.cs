/*
 * Tests the shared library's dialogs on a small house model: the filter and search forms, the
 * view-plan pick form, the model explorer, the partial 3D form, and the TreeListView control with
 * the grouper factory. Open writes the model to a temporary file and starts the host. It also
 * hands the host's UIApplication to SingletonToolForAddIn and sets the selection. ShowDialog shows
 * a form modally while a 50 ms timer closes message boxes, keeping their texts. Once the form is
 * the topmost open form, the timer runs the test's steps on the form's thread and then closes it.
 * Private controls, handlers and the protected OnClick are reached by reflection, so the tests
 * depend on those member names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Tool;
using Xunit;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The model explorer, the filter and search dialogs, the partial 3D view and the plan-view pick,
    /// each opened on a small model in the host.</summary>
    public class ElementScreenTests
    {
        /// <summary>
        /// The bip attribute is written only when a built-in parameter is given.
        /// </summary>
        static string P(string name, string type, object value, string bip = null) =>
            "<param name=\"" + name + "\"" + (bip == null ? "" : " bip=\"" + bip + "\"") + " type=\"" + type + "\" value=\"" + value + "\"/>";

        /// <summary>
        /// Each wall runs 10 ft along X at a Y equal to its id, so no two walls overlap. The
        /// family-and-type parameter ends with the type's id.
        /// </summary>
        static string Wall(int id, int type, int level, string mark) =>
            "<element id=\"" + id + "\" class=\"Wall\" category=\"OST_Walls\" level=\"" + level + "\" type=\"" + type + "\">" +
            "<curve kind=\"line\" x0=\"0\" y0=\"" + id + "\" z0=\"0\" x1=\"10\" y1=\"" + id + "\" z1=\"0\"/>" +
            P("Mark", "String", mark, "ALL_MODEL_MARK") + P("族名与类型", "String", "基本墙: " + type) + "</element>";

        /// <summary>Levels 100 (0) and 101 (10), plans 3 (active) and 4 of type 6, a 3D view 5, wall types 10 and 11, walls 20–22 on level 100 (two of
        /// type 10) and 23, 24 on level 101 (type 11), a door family 30 with type 31 and door 32, a detail line 40 in plan 3.</summary>
        static UIDocument Open(params int[] selected)
        {
            // The walls, the door and the detail line give each dialog something to group, filter
            // or search: three walls on L1, two on L2, and a door on L1.
            string xml = "<model title=\"House\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"L1\">" + P("Elevation", "Double", 0, "LEVEL_ELEV") + "</element>" +
                "<element id=\"101\" class=\"Level\" name=\"L2\">" + P("Elevation", "Double", 10, "LEVEL_ELEV") + "</element>" +
                "<element id=\"6\" class=\"ViewFamilyType\" name=\"Floor Plan\" viewFamily=\"FloorPlan\"/>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\" type=\"6\"/><element id=\"4\" class=\"ViewPlan\" name=\"Level 2\" level=\"101\" type=\"6\"/>" +
                "<element id=\"5\" class=\"View3D\" name=\"3D\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"WT-200\" category=\"OST_Walls\"/><element id=\"11\" class=\"WallType\" name=\"WT-100\" category=\"OST_Walls\"/>" +
                Wall(20, 10, 100, "W-1") + Wall(21, 10, 100, "W-2") + Wall(22, 11, 100, "X-3") + Wall(23, 11, 101, "W-4") + Wall(24, 11, 101, "W-5") +
                "<element id=\"30\" class=\"Family\" name=\"Door A\" category=\"OST_Doors\"/>" +
                "<element id=\"31\" class=\"FamilySymbol\" name=\"900\" category=\"OST_Doors\" familyId=\"30\"/>" +
                "<element id=\"32\" class=\"FamilyInstance\" category=\"OST_Doors\" level=\"100\" type=\"31\"><point x=\"5\" y=\"0\" z=\"0\"/>" +
                P("Mark", "String", "D-1", "ALL_MODEL_MARK") + P("族名与类型", "String", "Door A: 900") + "</element>" +
                "<element id=\"40\" class=\"DetailLine\" category=\"OST_Lines\" view=\"3\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"1\" y1=\"0\" z1=\"0\"/></element>" +
                "</model>";
            // A new file name per call keeps models from different tests apart.
            string path = Path.Combine(Path.GetTempPath(), "c10-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            var uiapp = AddIns.Start(path).UIApplication;
            // The library's singleton gets this host's application; each call to Open replaces the
            // previous one.
            SingletonToolForAddIn.ModExFunc.SgtUiapp = uiapp;
            // With no ids given, the selection is empty.
            uiapp.ActiveUIDocument.Selection.SetElementIds(selected.Select(i => new ElementId(i)).ToList());
            return uiapp.ActiveUIDocument;
        }

        /// <summary>
        /// The search covers public and non-public instance fields. A wrong name makes GetField
        /// return null, and the call then throws.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Calling OnClick directly raises the Click event without a real mouse click. On a
        /// CheckBox with AutoCheck on, this also toggles Checked.
        /// </summary>
        static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Sorting makes the comparison independent of the order in which ids come back.
        /// </summary>
        static int[] Ids(IEnumerable<ElementId> ids) => ids.Select(i => i.IntegerValue).OrderBy(i => i).ToArray();

        /// <summary>Shows the form modally; once it is visible the user's part runs, then the form closes. The message
        /// boxes that open meanwhile are closed and their texts returned.</summary>
        static List<string> ShowDialog(Form form, Action user)
        {
            // These are the texts of the message boxes closed while the form was open, in the
            // order they were closed.
            var messages = new List<string>();
            var timer = new Timer { Interval = 50 };
            // done makes the user steps run only once; shown waits for the form's Shown event.
            bool done = false, shown = false;
            form.Shown += (s, e) => shown = true;
            timer.Tick += (s, e) =>
            {
                // The forms are copied into a list before any is closed, because closing one
                // changes Application.OpenForms during the loop.
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // The text is read from a private field by reflection. Without that field,
                    // null is recorded instead of throwing.
                    messages.Add(other.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(other) as string);
                    other.Close();
                }
                // The steps start only when no other form sits above this one, so a message box
                // opened during Load is handled first.
                if (!done && shown && form.Visible && Application.OpenForms.Cast<Form>().Last() == form)
                {
                    done = true;
                    // BeginInvoke runs the steps after the timer tick returns. The finally block
                    // closes the form even when an assertion throws, so ShowDialog returns.
                    form.BeginInvoke(new Action(() => { try { user(); } finally { form.Close(); } }));
                }
            };
            timer.Start();
            // ShowDialog blocks here and runs a message loop, which is what lets the timer tick.
            form.ShowDialog();
            timer.Stop();
            return messages;
        }

        [Fact]
        public void FilterCheckingACategorySelectsItsElementsLimitedToTheActiveViewWhenToggled()
        {
            // Nothing is selected, so only the buttons below change the selection.
            var uidoc = Open();
            uidoc.ActiveView = (View)uidoc.Document.GetElement(new ElementId(4));
            var elements = new[] { 20, 21, 40 }.Select(i => uidoc.Document.GetElement(new ElementId(i))).ToList();
            var nodes = new List<Node> { new Node("全部类别", 3, 1, Node.NodeType.Category, elements) };
            var form = new FilterForm(nodes, uidoc);
            int[] all = null, inView = null;
            var messages = ShowDialog(form, () =>
            {
                Field<Button>(form, "btnAll").PerformClick();
                all = Ids(uidoc.Selection.GetElementIds());
                Field<Button>(form, "btnAllNot").PerformClick();
                // Clicking the check box toggles the limit to the active view before the second
                // select-all.
                Click(Field<CheckBox>(form, "chkDoShow"));
                Field<Button>(form, "btnAll").PerformClick();
                inView = Ids(uidoc.Selection.GetElementIds());
            });
            Assert.Equal(new[] { 20, 21, 40 }, all);
            Assert.Equal(new[] { 20, 21 }, inView);
            // Unchecking everything leaves nothing to select, which the dialog says.
            Assert.Equal(new[] { "当前视图中找不到指定条件对象" }, messages.Distinct());
        }

        [Fact]
        public void FilterStatsTheSelectionByTypeShowsItsParametersAndRefreshesOverTheCategory()
        {
            // Walls 20 and 21 are of type 10 and wall 22 is of type 11, giving the two groups
            // asserted below.
            var uidoc = Open(20, 21, 22);
            var form = new FilterForm(new List<Node>(), uidoc);
            string[] stat = null, refreshed = null;
            ListViewItem[] rows = null;
            ShowDialog(form, () =>
            {
                var tree = Field<TreeListView>(form, "tlvSelection");
                // Only the text before the first colon is kept, so the comparison ignores whatever
                // follows it.
                stat = tree.Items.Select(i => i.Text.Split(':')[0]).ToArray();
                Assert.True(tree.Items[0].Checked);
                // The rows are copied while the form is still open; the assertions run after it
                // closes.
                rows = Field<ListView>(form, "lvParameter").Items.Cast<ListViewItem>().ToArray();
                Field<Button>(form, "btnRefresh").PerformClick();
                refreshed = tree.Items.Select(i => i.Text.Split(':')[0]).ToArray();
            });
            // Largest group first: the two walls of type 10, then the one of type 11.
            Assert.Equal(new[] { "WT-200 [10] (2)", "WT-100 [11] (1)" }, stat);
            // The first parameter row is the element id, with "类型/族" in the third column and an
            // empty fourth column.
            Assert.Equal(new[] { "ID", "20", "类型/族", "" }, rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text));
            Assert.Contains(rows, r => r.Text == "W-1" && r.SubItems[1].Text == "W-1" && r.SubItems[3].Text == "String");
            // Refresh groups every wall of the model by type: 22, 23 and 24 are of type 11.
            Assert.Equal(new[] { "WT-100 [11] (3)", "WT-200 [10] (2)" }, refreshed);
        }

        [Fact]
        public void SearchFindsTheSelectedElementsOfACategoryWhoseParametersHoldTheKeyword()
        {
            // Door 32 is selected too, but only walls are searched.
            var uidoc = Open(20, 22, 23, 32);
            var form = new SearchForm(uidoc);
            string[] everyWall = null, byKeyword = null;
            string count = null;
            ShowDialog(form, () =>
            {
                var category = Field<ComboBox>(form, "cmbCategory");
                // The combo box holds Category objects, so the walls category is picked by its
                // Name.
                category.SelectedItem = category.Items.Cast<Category>().Single(c => c.Name == "Walls");
                var search = Field<Button>(form, "btnSearch");
                var result = Field<ListView>(form, "lvResult");
                // With an empty keyword, every selected wall is listed: 20, 22 and 23.
                search.PerformClick();
                everyWall = result.Items.Cast<ListViewItem>().Select(i => i.Tag.ToString()).ToArray();
                // Wall 20 (mark W-1) holds only "W-" and is still found, and 23 (W-4) holds both,
                // so either keyword is enough. Wall 22 (X-3) holds neither.
                Field<TextBox>(form, "txtContent").Text = "W- | 4";
                search.PerformClick();
                byKeyword = result.Items.Cast<ListViewItem>().Select(i => i.Tag + ":" + i.Text).ToArray();
                count = Field<Label>(form, "lbResult").Text;
            });
            Assert.Equal(new[] { "20", "22", "23" }, everyWall);
            Assert.Equal(new[] { "20:Walls", "23:Walls" }, byKeyword);
            // The count label shows the number of matches, here 2.
            Assert.Equal("2个", count);
        }

        [Fact]
        public void SearchWithNothingSelectedFindsTheActiveViewsFamilyInstancesOfTheCategoryHoldingTheKeyword()
        {
            // With nothing selected, the search covers the active plan 3, which holds door 32.
            var form = new SearchForm(Open());
            string[] found = null;
            ShowDialog(form, () =>
            {
                var category = Field<ComboBox>(form, "cmbCategory");
                category.SelectedItem = category.Items.Cast<Category>().Single(c => c.Name == "Doors");
                Field<TextBox>(form, "txtContent").Text = "D-1";
                Field<Button>(form, "btnSearch").PerformClick();
                found = Field<ListView>(form, "lvResult").Items.Cast<ListViewItem>().Select(i => i.Tag + ":" + i.Text).ToArray();
            });
            Assert.Equal(new[] { "32:Doors" }, found);
        }

        [Fact]
        public void PickViewPlanOffersTheViewsWithoutDotsOrCommasAndKeepsThePickedName()
        {
            var doc = Open().Document;
            // "Section 1.1" points at view 4 again; its name has a dot, so it must not be offered.
            var views = new Dictionary<string, View> { { "Level 1", (View)doc.GetElement(new ElementId(3)) },
                { "Level 2", (View)doc.GetElement(new ElementId(4)) }, { "Section 1.1", (View)doc.GetElement(new ElementId(4)) } };
            // The form type is found by its full name in the assembly that holds RevitToolFormBase
            // and is created through reflection.
            var type = typeof(RevitToolFormBase).Assembly.GetType("JALNENIA.BIM.RevitCommonLib.PickViewPlanForm");
            var form = (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public, null, new object[] { views }, null);
            string[] offered = null;
            var messages = ShowDialog(form, () =>
            {
                var list = Field<ListBox>(form, "lstViewPlan");
                offered = list.Items.Cast<string>().ToArray();
                // Index 1 is "Level 2", once the dotted name has been left out.
                list.SelectedIndex = 1;
                Field<Button>(form, "btnSure").PerformClick();
            });
            Assert.Equal(new[] { "Level 1", "Level 2" }, offered);
            Assert.Equal("Level 2", type.GetProperty("PickedViewName").GetValue(form));
            // Confirming the pick shows exactly one message box.
            Assert.Equal(new[] { "命令执行完毕！" }, messages);
        }

        /// <summary>
        /// These are the node captions, in tree order.
        /// </summary>
        static string[] Texts(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        /// <summary>
        /// These are the node Name keys, which hold element ids as strings.
        /// </summary>
        static string[] Keys(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray();

        [Fact]
        public void ExplorerGroupsTheViewsElementsByCategoryLevelAndTypeHidesADoubleClickedGroupAndDropsDeletedOnes()
        {
            var uidoc = Open();
            // The form runs with the add-in folder as its working directory.
            Environment.CurrentDirectory = AddIns.Folder;
            View plan = uidoc.ActiveView;
            var form = new ModelExplorerForm(uidoc, plan);
            // The form is shown modeless here, and DoEvents handles the pending messages before
            // its trees are read.
            form.Show();
            Application.DoEvents();
            try
            {
                // Under the root, Doors comes before Walls. The first child of Walls holds all
                // five walls, whatever their level.
                var byCategory = Field<TreeView>(form, "treeCatagory").Nodes[0];
                Assert.Equal(new[] { "Doors", "Walls" }, Texts(byCategory.Nodes));
                Assert.Equal(new[] { "20", "21", "22", "23", "24" }, Keys(byCategory.Nodes[1].Nodes[0]));

                var tree = Field<TreeView>(form, "treeLevel");
                // In the level tree, the root's second child is Walls, and below it come the
                // levels, then the types.
                var walls = tree.Nodes[0].Nodes[1];
                Assert.Equal(new[] { "L1", "L2" }, Texts(walls.Nodes));
                // Types are ordered by name, so WT-100 (wall 22) comes first and WT-200 (walls 20,
                // 21) second under L1.
                Assert.Equal(new[] { "WT-100", "WT-200" }, Texts(walls.Nodes[0].Nodes));
                Assert.Equal(new[] { "20", "21" }, Keys(walls.Nodes[0].Nodes[1]));
                Assert.Equal(new[] { "23", "24" }, Keys(walls.Nodes[1].Nodes[0]));
                Assert.Equal("Door A: 900", tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Text);

                // A double-click on the level's walls hides them in the view through the external event, a second shows them.
                Func<int, bool> hidden = i => uidoc.Document.GetElement(new ElementId(i)).IsHidden(plan);
                // The private double-click handler is invoked directly, with the level tree as
                // sender.
                var doubleClick = typeof(ModelExplorerForm).GetMethod("DoubleClick_Handler", BindingFlags.NonPublic | BindingFlags.Instance);
                // The selected node is L1 under Walls; the handler acts on it.
                tree.SelectedNode = walls.Nodes[0];
                doubleClick.Invoke(form, new object[] { tree, EventArgs.Empty });
                // The handler only raises an external event, so nothing is hidden until the
                // pending events run.
                Assert.False(hidden(20));
                uidoc.Application.RunPendingExternalEvents();
                // Only L1's walls are hidden; wall 23 on L2 and door 32 stay visible.
                Assert.Equal(new[] { 20, 21, 22 }, new[] { 20, 21, 22, 23, 32 }.Where(hidden));
                doubleClick.Invoke(form, new object[] { tree, EventArgs.Empty });
                uidoc.Application.RunPendingExternalEvents();
                Assert.DoesNotContain(new[] { 20, 21, 22 }, i => hidden(i));

                // A wall that it knows deleted: the next activation takes its node out of the level tree.
                form.AllElement = new HashSet<ElementId>(new[] { 23, 24 }.Select(i => new ElementId(i)));
                using (var t = new Transaction(uidoc.Document, "delete"))
                {
                    t.Start();
                    uidoc.Document.Delete(new ElementId(24));
                    t.Commit();
                }
                // The private Activated handler is invoked as if the form had been activated
                // again.
                typeof(ModelExplorerForm).GetMethod("ModelExplorerForm_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                // Walls → L2 → WT-100 now holds only wall 23.
                Assert.Equal(new[] { "23" }, Keys(tree.Nodes[0].Nodes[1].Nodes[1].Nodes[0]));
            }
            finally
            {
                // The modeless form is closed even if an assertion fails.
                form.Close();
            }
        }

        [Fact]
        public void Partial3DShowsTheStoreyRangeTakesTheOffsetsAndResetsThemOnA3DView()
        {
            var uidoc = Open();
            // Plan 4 is on L2, at elevation 10.
            uidoc.ActiveView = (View)uidoc.Document.GetElement(new ElementId(4));
            // The levels passed are 10 and 3: the label shows "3 至 10", and the offsets start at
            // ±7, since 10 − 3 = 7.
            var form = new Partial3DForm(uidoc, 10, 3);
            form.SetBoundaryBox2D(null);
            string range = null, level = null, text = null, reset = null;
            ShowDialog(form, () =>
            {
                range = Field<Label>(form, "lbDisplayRangLevel").Text;
                level = Field<Label>(form, "lbLevel").Text;
                Assert.Equal(new[] { 7.0, -7.0 }, new[] { form.Up, form.Down });
                Assert.Equal(ViewDetailLevel.Medium, form.M_3DViewDetailLevel);
                // The text boxes are read only when refresh is clicked, which makes Up 4 and Down
                // −2.5.
                Field<TextBox>(form, "txtUp").Text = "4";
                Field<TextBox>(form, "txtDown").Text = "-2.5";
                Field<Button>(form, "btnRefresh").PerformClick();
                Assert.Equal(new[] { 4, -2.5 }, new[] { form.Up, form.Down });
                // Activating 3D view 5 while the form is open changes its title and resets the
                // range and offsets.
                uidoc.Application.ActivateView((View)uidoc.Document.GetElement(new ElementId(5)));
                text = form.Text;
                reset = Field<Label>(form, "lbDisplayRangLevel").Text;
            });
            Assert.Equal("显示标高(3 至 10)", range);
            Assert.Equal("L2", level);
            Assert.Equal("多层选取三维[3D]", text);
            // The base is the plan's level at SetBoundaryBox2D: 10.
            Assert.Equal("显示标高(10 至 10)", reset);
            // After the reset, both offsets are zero.
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { form.Up, form.Down });
        }

        [Fact]
        public void TreeListViewShowsExpandedRowsFindsKeepsChecksOfHiddenRowsAndGroupsByRules()
        {
            using (var form = new Form())
            {
                var tree = new TreeListView();
                tree.Columns.Add("name");
                form.Controls.Add(tree);
                form.Show();
                int checkedEvents = 0;
                tree.ItemChecked += (s, e) => checkedEvents++;
                // The tree is built three levels deep: the root, a, and c, which is checked and
                // tagged "tag-x".
                var root = tree.Items.Add(new TreeListViewItem("全部类别"));
                var a = root.Items.Add(new TreeListViewItem("a"));
                var c = a.Items.Add(new TreeListViewItem("c") { Tag = "tag-x", Checked = true });
                // Seen as a ListView, the control lists only the rows shown.
                ListView rows = tree;
                // Before expanding, only the root row is shown.
                Assert.Equal(1, rows.Items.Count);
                tree.ExpandAll();
                // Each row is indented by its depth: 0, 1 and 2.
                Assert.Equal(new[] { 0, 1, 2 }, rows.Items.Cast<ListViewItem>().Select(r => r.IndentCount));
                // With IncludePartial, "类别" finds the root by part of its text. Without it, the
                // exact match fails.
                Assert.Same(root, tree.FindNode(FindType.NameOrTag | FindType.IncludePartial, "类别"));
                Assert.Null(tree.FindNode(FindType.NameOrTag, "类别"));
                // Matching by name or tag finds c by its Tag.
                Assert.Same(c, tree.FindNode(FindType.NameOrTag, "tag-x"));
                root.Expanded = false;
                // Collapsing the root hides both child rows again.
                Assert.Equal(1, rows.Items.Count);
                // c stays checked while hidden.
                Assert.Equal(new[] { c }, tree.CheckedItems);
                // Building, expanding and collapsing the tree raised no ItemChecked event.
                Assert.Equal(0, checkedEvents);
                tree.UnCheckAll();
                Assert.Empty(tree.CheckedItems);
            }
            // The grouper name is matched case-sensitively, so the lower-case name throws.
            Assert.Throws<ArgumentException>(() => GrouperFactory.CreateGrouper("elementGrouper"));
            var doc = Open().Document;
            var grouper = GrouperFactory.CreateGrouper("ElementGrouper");
            // The elements are grouped by category, then by level id, then by type id.
            grouper.Create(new[] { 32, 22, 20 }.Select(i => doc.GetElement(new ElementId(i))), e => e.LevelId.ToString(), e => e.GetTypeId().ToString());
            // The groups come out as Doors, then Walls, so the last one is Walls.
            var walls = grouper.Last();
            Assert.Equal(new[] { "Doors", "Walls" }, grouper.Select(g => g.Name));
            // Walls 20 and 22 share level 100, so there is one level subgroup, holding types 10
            // and 11.
            Assert.Equal(new[] { "10", "11" }, walls.SubGroups.Single().SubGroups.Select(g => g.Key));
            // The type groups are the deepest level, so each is marked as last.
            Assert.True(walls.SubGroups.Single().SubGroups.All(g => g.IsLast));
        }
    }
}
