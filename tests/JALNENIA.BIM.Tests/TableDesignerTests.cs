/*
 * Drives the table designer and its helper dialogs through their private controls, then checks the
 * table definitions they leave behind. Show opens a form modally after registering an
 * AddIns.Answer handler that fills the form and clicks its buttons; the handler closes the form if
 * the clicks did not, so ShowDialog returns. Ctl, Click and Call reach private fields, buttons and
 * handlers by reflection. Tick checks a field-tree node and then invokes the after-check handler
 * itself. WallModel supplies the Revit document, and the grid-drawing test writes lines, texts and
 * groups into it inside a transaction; the calculated, custom and data-view tests need no model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The table designer's model, its calculated and custom column dialogs, the table data view.</summary>
    public class TableDesignerTests
    {
        /// <summary>A model with two wall types (ids 10, 11) and three walls (two of the first type), a plan (3) and a text type (6).</summary>
        static Document WallModel()
        {
            // A new GUID-named temp folder per call, so each test opens its own Walls.xml.
            string dir = Path.Combine(Path.GetTempPath(), "c8-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Walls.xml");
            // Each wall runs along Y from (x,0) to (x,length) at z 0, with its id echoed in
            // Comments as w20, w21 and w22.
            string Wall(int id, int type, double x, double length) =>
                "<element id=\"" + id + "\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"" + type + "\">" +
                "<curve kind=\"line\" x0=\"" + x + "\" y0=\"0\" z0=\"0\" x1=\"" + x + "\" y1=\"" + length + "\" z1=\"0\"/>" +
                "<param name=\"Comments\" bip=\"ALL_MODEL_INSTANCE_COMMENTS\" type=\"String\" value=\"w" + id + "\"/></element>";
            // Walls 20 and 21 use type 10 and wall 22 uses type 11; Width is the only type
            // parameter defined, while Comments is per instance.
            File.WriteAllText(path, "<model title=\"Walls\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"><param name=\"View Scale\" bip=\"VIEW_SCALE\" type=\"Integer\" value=\"100\"/></element>" +
                "<element id=\"6\" class=\"TextNoteType\" name=\"3.5mm\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"砖墙 200\" category=\"OST_Walls\"><param name=\"Width\" type=\"Double\" value=\"0.656\"/></element>" +
                "<element id=\"11\" class=\"WallType\" name=\"混凝土 300\" category=\"OST_Walls\"><param name=\"Width\" type=\"Double\" value=\"0.984\"/></element>" +
                Wall(20, 10, 0, 10) + Wall(21, 10, 5, 12) + Wall(22, 11, 10, 8) + "</model>");
            // Only the document is returned; the host started here is not kept.
            return AddIns.Start(path).Document();
        }

        /// <summary>
        /// A wrong control name gives null from GetField, and GetValue then throws, failing the
        /// test at the lookup.
        /// </summary>
        static T Ctl<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static void Click(Form form, string button) => Ctl<Button>(form, button).PerformClick();

        /// <summary>Runs the form modally while the answer fills it; the dialog result.</summary>
        static DialogResult Show<T>(T form, Action<T> answer) where T : Form
        {
            // If the answer clicked OK the form is already hidden; otherwise Close ends the
            // dialog, which for a modal form yields DialogResult.Cancel unless the form set
            // another result.
            AddIns.Answer<T>(f => { answer(f); if (f.Visible) f.Close(); });
            return form.ShowDialog();
        }

        /// <summary>
        /// Exceptions thrown by the handler come back wrapped in TargetInvocationException.
        /// </summary>
        static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        /// <summary>The user ticks (or clears) a node of the designer's field tree.</summary>
        static void Tick(FormTableDefine form, TreeNode node, bool check = true)
        {
            node.Checked = check;
            // The handler is called by hand with ByMouse, the action a user's click carries.
            Call(form, "treeViewAllField_AfterCheck", node.TreeView, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        static TreeNode Node(TreeNodeCollection nodes, string text) => nodes.Cast<TreeNode>().Single(n => n.Text == text);

        /// <summary>
        /// One caption per grid row, read from its first cell.
        /// </summary>
        static string[] Captions(LZSourceGrid grid) => grid.Rows.Select(r => r[0].DisplayText).ToArray();

        [Fact]
        public void TableDesignerDefinesAWallTableWithItsFieldsGroupingAndAStatisticColumn()
        {
            var doc = WallModel();
            var table = new DetailTableDefine();
            var form = new FormTableDefine { RevitDoc = doc, LZTableDefine = table };
            string[] afterTicks = null, afterUntick = null, afterUp = null, groupChoices = null, statisticFields = null;
            var result = Show(form, f =>
            {
                var cats = Ctl<CheckedListBox>(f, "checkedListBoxCategory");
                int walls = cats.Items.IndexOf("Walls");
                cats.SetItemChecked(walls, true);
                cats.SelectedIndex = walls;
                var tree = Ctl<TreeView>(f, "treeViewAllField").Nodes;
                var grid = Ctl<LZSourceGrid>(f, "lzSourceGridUseField");
                // Type (类型) is a common instance field; the leaf ticked under it is the one named
                // for the Walls category.
                Tick(f, Node(Node(Node(tree, "公用属性-实例属性").Nodes, "公用属性-实例属性~类型").Nodes, "Walls"));
                TreeNode comments = Node(Node(Node(tree, "Walls").Nodes, "实例属性-属性类型~Comments").Nodes, "Comments");
                Tick(f, comments);
                Tick(f, Node(Node(Node(tree, "Walls").Nodes, "类型属性-属性类型~Width").Nodes, "Width"));
                afterTicks = Captions(grid);
                Tick(f, comments, false);
                afterUntick = Captions(grid);
                // After Comments is unticked, row 1 is Width; Up moves it above 类型 and Down puts
                // it back, so the rows are 类型 and Width again for the later steps.
                grid.Selection.Focus(new SourceGrid.Position(1, 0), true);
                Click(f, "btnUp");
                afterUp = Captions(grid);
                Click(f, "btnDown");

                // A statistic column over Width, added from the + menu with no row selected.
                grid.Selection.ResetSelection(false);
                // The handler is registered before the menu handler runs, so it answers the
                // statistic dialog that handler opens; the offered fields are the grid's two rows.
                AddIns.Answer<FormTongji>(t =>
                {
                    var fields = Ctl<ComboBox>(t, "comboBoxTongjiField");
                    statisticFields = fields.Items.Cast<string>().ToArray();
                    Ctl<ComboBox>(t, "comboBoxTongjiType").SelectedIndex = 0;
                    fields.SelectedItem = "Width";
                    Click(t, "btnOK");
                });
                Call(f, "MenuItemTongji_Click", null, EventArgs.Empty);

                var tabs = Ctl<TabControl>(f, "tabControlMain");
                // Tab 1 sets the grouping: item 1 of the first group box is 类型, sorted descending.
                tabs.SelectedIndex = 1;
                var group1 = Ctl<ComboBox>(f, "combo_group1");
                groupChoices = group1.Items.Cast<string>().ToArray();
                group1.SelectedIndex = 1;
                Ctl<RadioButton>(f, "radio_group1_sortdesc").Checked = true;
                // Tab 2 renames the field at index 1, Width, to 墙宽.
                tabs.SelectedIndex = 2;
                Ctl<ListBox>(f, "listBox_TableAllField").SelectedIndex = 1;
                Ctl<TextBox>(f, "textBox_FieldCaption").Text = "墙宽";
                Click(f, "btnOK");
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "类型", "Comments", "Width" }, afterTicks);
            Assert.Equal(new[] { "类型", "Width" }, afterUntick);
            Assert.Equal(new[] { "Width", "类型" }, afterUp);
            Assert.Equal(new[] { "类型", "Width" }, statisticFields);
            // The group choices are 不分组 (none), the two ticked fields and then the statistic
            // column, whose name starts with Width but is longer, so only its first five
            // characters are compared.
            Assert.Equal(new[] { "不分组", "类型", "Width", "Width" }, groupChoices.Take(3).Concat(new[] { groupChoices[3].Substring(0, 5) }));

            Assert.Equal(new[] { "Walls" }, table.Catlist);
            var cols = table.lzColDefineList;
            // Columns keep grid order: 类型, the renamed Width, then the statistic column added
            // last.
            Assert.Equal(new[] { "类型", "墙宽" }, cols.Take(2).Select(c => c.ColumnName));
            Assert.Equal(EnumColumnSoureType.Instance, cols[0].ColumnSourceType);
            Assert.Equal(new object[] { EnumColumnSoureType.Data, "数值型", "Width" }, new object[] { cols[1].ColumnSourceType, cols[1].DataType, cols[1].ColumnUid });
            Assert.Equal(new object[] { FieldType.Formula, "Width", "Width" }, new object[] { cols[2].FieldType, cols[2].CalcExpression, cols[2].CalcParametersList.Single() });
            // The count type is kept, as the dialog reads it back.
            Assert.Equal("计数", LZDataDefine.GetTongjiNames()[(int)cols[2].TongjiType]);
            Assert.StartsWith("Width", cols[2].ColumnName);
            Assert.NotEqual("Width", cols[2].ColumnName);
            // The grouping holds column 0 itself, not a copy of it.
            Assert.Same(cols[0], table.GroupColumns.Single());
            Assert.Empty(table.SortList);

            // A table-type column opens with no type chosen, as the table type is not offered.
            int chosen = 0;
            // The dialog gets the designer's columns as its choices and a column marked TJ_TABLE;
            // a SelectedIndex of −1 means no item is selected.
            Show(new FormTongji(doc, new LZColumnDefine { Caption = "Width", TongjiType = TJType.TJ_TABLE }) { SelColumnList = cols },
                t => chosen = Ctl<ComboBox>(t, "comboBoxTongjiType").SelectedIndex);
            Assert.Equal(-1, chosen);
        }

        [Fact]
        public void CountAndListTablesRefuseTheWrongNumberOrKindOfColumns()
        {
            var doc = WallModel();
            // Both use types get a fresh table and form, and the same two ticks, Comments then
            // Width, are refused for different reasons.
            foreach (var use in new[] { UseFieldType.Count, UseFieldType.List })
            {
                var table = new LZTableDefine { UseFieldType = use };
                var form = new FormTableDefine { RevitDoc = doc, LZTableDefine = table };
                int headers = 0;
                using (var answer = new Person(f => f is FormTableDefine))
                {
                    Show(form, f =>
                    {
                        var tree = Ctl<TreeView>(f, "treeViewAllField").Nodes;
                        headers = Ctl<LZSourceGrid>(f, "lzSourceGridUseField").Columns.Count;
                        Tick(f, Node(Node(Node(tree, "Walls").Nodes, "实例属性-属性类型~Comments").Nodes, "Comments"));
                        Tick(f, Node(Node(Node(tree, "Walls").Nodes, "类型属性-属性类型~Width").Nodes, "Width"));
                        Click(f, "btnOK");
                    });
                    // A count table takes one column, so two are too many; a list table refuses
                    // Width as its second column because Width is numeric.
                    Assert.Equal(use == UseFieldType.Count ? "统计表格只能包括一列，请确认选择对应列！" : "第二列不能为数值型，请重新选择！", answer.Messages.Single());
                }
                // Both kinds show two grid columns before any tick.
                Assert.Equal(2, headers);
                // Nothing from the refused OK reaches the table's columns.
                Assert.Empty(table.lzColDefineList);
            }
        }

        [Fact]
        public void ListTableWithNoCategoryCheckedAsksForOneOnOK()
        {
            var doc = WallModel();
            var table = new LZTableDefine { UseFieldType = UseFieldType.List };
            var form = new FormTableDefine { RevitDoc = doc, LZTableDefine = table };
            using (var answer = new Person(f => f is FormTableDefine))
            {
                Show(form, f =>
                {
                    var tree = Ctl<TreeView>(f, "treeViewAllField").Nodes;
                    // The type field and Comments are ticked, but no category in the list is
                    // checked.
                    Tick(f, Node(Node(Node(tree, "公用属性-实例属性").Nodes, "公用属性-实例属性~类型").Nodes, "Walls"));
                    Tick(f, Node(Node(Node(tree, "Walls").Nodes, "实例属性-属性类型~Comments").Nodes, "Comments"));
                    Click(f, "btnOK");
                });
                Assert.Equal(new[] { "请选择一个有效的类别！" }, answer.Messages);
            }
            Assert.Null(table.Tag);
            Assert.Empty(table.lzColDefineList);
        }

        [Fact]
        public void GridTableIsDrawnIntoTheViewAsLinesAndTexts()
        {
            var doc = WallModel();
            var grid = new LZSourceGrid();
            grid.InitGridExcelStyle();
            // Column letters count from 1 in bijective base 26: 27 → AA, 52 → AZ, 702 = 26 × 26 +
            // 26 → ZZ, 703 → AAA; grid cell [0,25], the 26th, shows Z.
            Assert.Equal(new[] { "A", "Z" }, new[] { grid[0, 0].Value, grid[0, 25].Value });
            Assert.Equal(new[] { "AA", "AZ", "ZZ", "AAA" }, new[] { 27, 52, 702, 703 }.Select(LZSourceGrid.GetAlphaColumnHeader));

            // A 2 × 2 grid of 10-wide columns and 2-high rows makes a table 20 wide and 4 high.
            grid = new LZSourceGrid { ColumnsCount = 2, RowsCount = 2 };
            grid[0, 0] = new SourceGrid.Cells.Cell("类型");
            grid[0, 1] = new SourceGrid.Cells.Cell("数量");
            grid[1, 0] = new SourceGrid.Cells.Cell("砖墙 200");
            grid[1, 1] = new SourceGrid.Cells.Cell(2);
            foreach (SourceGrid.Column c in grid.Columns) c.Width = 10;
            foreach (SourceGrid.Row r in grid.Rows) r.Height = 2;
            using (var t = new Transaction(doc, "table"))
            {
                t.Start();
                new LzSourceGridToRevit(doc, grid).DrawToRevit(new XYZ(0, 0, 0), (TextNoteType)doc.GetElement(new ElementId(6)));
                t.Commit();
            }
            var lines = new FilteredElementCollector(doc).OfClass(typeof(DetailLine)).Cast<DetailLine>().Select(l => l.GeometryCurve).ToList();
            Assert.Equal(10, lines.Count);
            // 72 equals three rules across the full width (3 × 20) plus three down the full height
            // (3 × 4), though they are drawn as ten segments.
            Assert.Equal(3 * 20 + 3 * 4, lines.Sum(l => l.Length), 6);
            // The bottom edge of the first column, at Y −4, shows the rows are laid out toward
            // negative Y from the origin.
            Assert.Contains(lines, l => l.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, -4, 0)) && l.GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, -4, 0)));
            var texts = new FilteredElementCollector(doc).OfClass(typeof(TextNote)).Cast<TextNote>().ToList();
            Assert.Equal(new[] { "类型", "数量", "砖墙 200", "2" }, texts.Select(n => n.Text));
            // The value 2 lands in the second column (X past 10) and the second row (Y below −2).
            Assert.True(texts[3].Coord.X > 10 && texts[3].Coord.Y < -2);
            var groups = new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>().ToList();
            // The ten lines form one group and the four texts another, told apart by their group
            // type name prefixes.
            Assert.Equal(new[] { 10, 4 }, groups.Select(g => g.GetMemberIds().Count));
            Assert.StartsWith(LZString.Common_GridTextGroupType, groups[0].GroupType.Name);
            Assert.StartsWith(LZString.Common_GridDataGroupType, groups[1].GroupType.Name);
        }

        [Fact]
        public void TheDesignersModelListsTheWallCategoryItsParametersAndTheFieldTree()
        {
            var doc = WallModel();
            var scm = new ScheduleManage(doc);
            Assert.Equal(new[] { "Walls" }, ScheduleManage.GetFilteredCategoryForSchedule(doc).Where(c => c.Name == "Walls").Select(c => c.Name));
            Assert.Contains(scm.SchedulableParamList, p => p.Name == "Comments" && !p.IsType);
            Assert.Contains(scm.SchedulableParamList, p => p.Name == "Width" && p.IsType && p.IsNumber);
            // Data types are looked up by kind and parameter name: Width is numeric as a type
            // parameter, Comments is text, and Width looked up as an instance parameter gives
            // null.
            Assert.Equal("数值型", ParamComponentDataUtility.GetComponentDataType("Type", "Width"));
            Assert.Equal("文本型", ParamComponentDataUtility.GetComponentDataType("Instance", "Comments"));
            Assert.Null(ParamComponentDataUtility.GetComponentDataType("Instance", "Width"));

            // The tree: the two common groups, then a node per category whose parameter nodes carry "group~name" and a leaf tagged with the category.
            TreeNode[] tree = ScheduleManage.BuildAllUsefulFieldsTreeNodeArray(scm);
            Assert.Equal(new[] { "公用属性-实例属性", "公用属性-类型属性" }, tree.Take(2).Select(n => n.Text));
            TreeNode walls = tree.Single(n => n.Text == "Walls");
            TreeNode width = walls.Nodes.Cast<TreeNode>().Single(n => n.Text == "类型属性-属性类型~Width");
            // The Walls node's first parameter node carries the id of a Walls parameter as a
            // string tag.
            Assert.IsType<Category>(width.Nodes[0].Tag);
            Assert.Contains(IxreZoUtils.GetElementParametersById(doc, new ElementId(BuiltInCategory.OST_Walls)), p => p.Id.IntegerValue.ToString() == (string)walls.Nodes[0].Tag);
        }

        [Fact]
        public void CalculatedColumnComputesItsFormulaFromTheTablesFields()
        {
            var table = new DetailTableDefine();
            // The table's one column, 长度, is numeric with the value 12.5, from which the sample is
            // computed.
            table.lzColDefineList.Add(new LZColumnDefine { ColumnName = "长度", ColumnDataType = FieldDataType.数字类型, FieldValue = 12.5 });
            var form = new FormCalc(table) { CalcColumn = new LZColumnDefine { ColumnSourceType = EnumColumnSoureType.Calc } };
            string sample = null;
            object[] candidates = null;
            var result = Show(form, f =>
            {
                candidates = Ctl<ComboBox>(f, "comboBoxCanUsedField").Items.Cast<object>().ToArray();
                Ctl<TextBox>(f, "txtFieldName").Text = "长度2";
                // The combo index is set from the enum value, so its items follow FieldType's
                // order.
                Ctl<ComboBox>(f, "comboBoxCalcTypes").SelectedIndex = (int)FieldType.CalcStatistics_Expression;
                Ctl<TextBox>(f, "textBox_Formula").Text = "[长度]#";
                // btntest fills the sample box, with [长度] taking the column's 12.5.
                Click(f, "btntest");
                sample = Ctl<TextBox>(f, "textBoxSample").Text;
                Click(f, "btnOK");
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new object[] { "长度" }, candidates);
            Assert.Equal("12.5", sample);
            Assert.Equal("长度2", form.CalcColumn.ColumnName);
            Assert.Equal(FieldType.CalcStatistics_Expression, form.CalcColumn.ColumnType);
            Assert.Equal("[长度]#", form.CalcColumn.Formula);

            // A simple formula computes without fields; a formula with no '#' is refused and leaves the sample.
            form = new FormCalc(table);
            using (var answer = new Person(f => f is FormCalc))
            {
                Show(form, f =>
                {
                    Ctl<TextBox>(f, "txtFieldName").Text = "常数";
                    Ctl<ComboBox>(f, "comboBoxCalcTypes").SelectedIndex = (int)FieldType.CalcStatistics_Simple;
                    // 1 + 2 × 3 evaluates to 7 with multiplication first; the next formula, 1+2,
                    // lacks '#', so it is refused and the sample still shows 7.
                    Ctl<TextBox>(f, "textBox_Formula").Text = "1+2*3#";
                    Click(f, "btntest");
                    Ctl<TextBox>(f, "textBox_Formula").Text = "1+2";
                    Click(f, "btntest");
                });
                Assert.Equal(new[] { "表达式的格式不正确，请检查！" }, answer.Messages);
            }
            Assert.Equal("7", Ctl<TextBox>(form, "textBoxSample").Text);
        }

        [Fact]
        public void CustomColumnTakesATextNameAndRefusesANumber()
        {
            // The first OK is refused because 12.5 reads as a number; the second name, " 备注 ", is
            // accepted with its spaces trimmed.
            var form = new FormCustom(CustomFieldDef.CreateNewField());
            DialogResult result;
            using (var answer = new Person(f => f is FormCustom))
            {
                result = Show(form, f =>
                {
                    var name = Ctl<TextBox>(f, "txtFieldName");
                    name.Text = "12.5";
                    Click(f, "btnOK");
                    name.Text = " 备注 ";
                    Click(f, "btnOK");
                });
                Assert.Equal(new[] { "请更改自定义列的字段名！\r\n列字段名不能为数字!" }, answer.Messages);
            }
            Assert.Equal(DialogResult.OK, result);
            CustomFieldDef def = form.UserDef.GenerateCustomFieldDef();
            Assert.Equal("备注", def.ColumnName);
            Assert.Equal(FieldType.CalcCustomCol, def.ColumnType);
            Assert.Equal(FieldDataType.文本类型, def.ColumnDataType);
        }

        [Fact]
        public void TableDataViewShowsEachTableByName()
        {
            // Two tables, 墙 with one column and two rows and 门 with one column and no rows, appear
            // in the combo in that order.
            var data = new DataSet();
            var walls = data.Tables.Add("墙");
            walls.Columns.Add("类型");
            walls.Rows.Add("砖墙 200");
            walls.Rows.Add("混凝土 300");
            data.Tables.Add("门").Columns.Add("宽度");
            var form = new FormViewTableData { DataSet = data };
            object[] names = null;
            object first = null, second = null;
            Show(form, f =>
            {
                var tables = Ctl<ComboBox>(f, "comboBoxTables");
                var grid = Ctl<DataGridView>(f, "dataGridViewTable");
                names = tables.Items.Cast<object>().ToArray();
                // The first table is bound before any choice; choosing index 1 rebinds the grid to
                // the 门 table itself, not a copy.
                first = grid.DataSource;
                tables.SelectedIndex = 1;
                second = grid.DataSource;
            });
            Assert.Equal(new object[] { "墙", "门" }, names);
            Assert.Same(walls, first);
            Assert.Same(data.Tables["门"], second);
        }
    }
}
