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
    /// <summary>Cluster C8: the table designer's model, its calculated and custom column dialogs, the table data view.</summary>
    public class C8Tests
    {
        /// <summary>A model with two wall types (ids 10, 11) and three walls (two of the first type), a plan (3) and a text type (6).</summary>
        static Document WallModel()
        {
            string dir = Path.Combine(Path.GetTempPath(), "c8-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Walls.xml");
            string Wall(int id, int type, double x, double length) =>
                "<element id=\"" + id + "\" class=\"Wall\" category=\"OST_Walls\" level=\"100\" type=\"" + type + "\">" +
                "<curve kind=\"line\" x0=\"" + x + "\" y0=\"0\" z0=\"0\" x1=\"" + x + "\" y1=\"" + length + "\" z1=\"0\"/>" +
                "<param name=\"Comments\" bip=\"ALL_MODEL_INSTANCE_COMMENTS\" type=\"String\" value=\"w" + id + "\"/></element>";
            File.WriteAllText(path, "<model title=\"Walls\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"><param name=\"View Scale\" bip=\"VIEW_SCALE\" type=\"Integer\" value=\"100\"/></element>" +
                "<element id=\"6\" class=\"TextNoteType\" name=\"3.5mm\"/>" +
                "<element id=\"10\" class=\"WallType\" name=\"砖墙 200\" category=\"OST_Walls\"><param name=\"Width\" type=\"Double\" value=\"0.656\"/></element>" +
                "<element id=\"11\" class=\"WallType\" name=\"混凝土 300\" category=\"OST_Walls\"><param name=\"Width\" type=\"Double\" value=\"0.984\"/></element>" +
                Wall(20, 10, 0, 10) + Wall(21, 10, 5, 12) + Wall(22, 11, 10, 8) + "</model>");
            return AddIns.Start(path).Document();
        }

        static T Ctl<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static void Click(Form form, string button) => Ctl<Button>(form, button).PerformClick();

        /// <summary>Runs the form modally while the answer fills it; the dialog result.</summary>
        static DialogResult Show<T>(T form, Action<T> answer) where T : Form
        {
            AddIns.Answer<T>(f => { answer(f); if (f.Visible) f.Close(); });
            return form.ShowDialog();
        }

        /// <summary>Closes each message box (a form other than T) that shows until disposed, keeping its text.</summary>
        sealed class MessageAnswer<T> : IDisposable where T : Form
        {
            readonly Timer timer = new Timer { Interval = 50 };
            public readonly List<string> Messages = new List<string>();

            public MessageAnswer()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (!(form is T) && form.Visible)
                        {
                            Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string);
                            form.Close();
                        }
                };
                timer.Start();
            }

            public void Dispose() { timer.Stop(); timer.Dispose(); }
        }

        [Fact]
        public void TheDesignersModelListsTheWallCategoryItsParametersAndTheFieldTree()
        {
            var doc = WallModel();
            var scm = new ScheduleManage(doc);
            Assert.Equal(new[] { "Walls" }, ScheduleManage.GetFilteredCategoryForSchedule(doc).Where(c => c.Name == "Walls").Select(c => c.Name));
            Assert.Contains(scm.SchedulableParamList, p => p.Name == "Comments" && !p.IsType);
            Assert.Contains(scm.SchedulableParamList, p => p.Name == "Width" && p.IsType && p.IsNumber);
            Assert.Equal("数值型", ParamComponentDataUtility.GetComponentDataType("Type", "Width"));
            Assert.Equal("文本型", ParamComponentDataUtility.GetComponentDataType("Instance", "Comments"));
            Assert.Null(ParamComponentDataUtility.GetComponentDataType("Instance", "Width"));

            // The tree: the two common groups, then a node per category whose parameter nodes carry "group~name" and a leaf tagged with the category.
            TreeNode[] tree = ScheduleManage.BuildAllUsefulFieldsTreeNodeArray(scm);
            Assert.Equal(new[] { "公用属性-实例属性", "公用属性-类型属性" }, tree.Take(2).Select(n => n.Text));
            TreeNode walls = tree.Single(n => n.Text == "Walls");
            TreeNode width = walls.Nodes.Cast<TreeNode>().Single(n => n.Text == "类型属性-属性类型~Width");
            Assert.IsType<Category>(width.Nodes[0].Tag);
            Assert.Contains(IxreZoUtils.GetElementParametersById(doc, new ElementId(BuiltInCategory.OST_Walls)), p => p.Id.IntegerValue.ToString() == (string)walls.Nodes[0].Tag);
        }

        [Fact]
        public void ColumnCopiesKeepBothGenerationsOfMembersAndAreDeep()
        {
            var col = new LZColumnDefine { ColumnName = "长度", Caption = "L", ColumnSourceType = EnumColumnSoureType.Type, ManualDataList = new List<string> { "a" }, PointNumber = 3 };
            col.ColumnHorAlign = EnumColumnHorAlign.right;
            Assert.Equal("长度", col.FieldName);
            Assert.Equal("长度", col.DisplayName);

            var deep = LitJsonUtility.DeepCopy(col);
            deep.ManualDataList.Add("b");
            Assert.Equal(new[] { "a" }, col.ManualDataList);
            Assert.Equal(EnumColumnSoureType.Type, deep.ColumnSourceType);
            Assert.Equal(EnumColumnHorAlign.right, deep.ColumnHorAlign);
            Assert.Equal(3, deep.PointNumber);

            var shallow = LZColumnDefine.Clone(col);
            Assert.Same(col.ManualDataList, shallow.ManualDataList);
            Assert.Equal("L", shallow.Caption);

            var sub = LitJsonUtility.CreateSubTable(new LZColumnDefine { ColumnName = "门窗", SourceType = "类型" });
            Assert.Equal("类型", sub.NestTypeItemName);
            Assert.Equal("门窗", sub.ColumnName);

            var head = LZScheduleUtils.DecodePropCode("JISUAN|面积|A1|[长]*[宽]|0|2|说明|x,y");
            Assert.Equal(new object[] { "面积", "A1", "[长]*[宽]", 2, "说明", true }, new object[] { head.FieldName, head.FieldId, head.Formula, head.PointNumberType, head.Comments, head.IsManualInput });
            Assert.Equal(new[] { "x", "y" }, head.ManualDataList);
        }

        [Fact]
        public void CalculatedColumnComputesItsFormulaFromTheTablesFields()
        {
            var table = new DetailTableDefine();
            table.lzColDefineList.Add(new LZColumnDefine { ColumnName = "长度", ColumnDataType = FieldDataType.数字类型, FieldValue = 12.5 });
            var form = new FormCalc(table) { CalcColumn = new LZColumnDefine { ColumnSourceType = EnumColumnSoureType.Calc } };
            string sample = null;
            object[] candidates = null;
            var result = Show(form, f =>
            {
                candidates = Ctl<ComboBox>(f, "comboBoxCanUsedField").Items.Cast<object>().ToArray();
                Ctl<TextBox>(f, "txtFieldName").Text = "长度2";
                Ctl<ComboBox>(f, "comboBoxCalcTypes").SelectedIndex = (int)FieldType.CalcStatistics_Expression;
                Ctl<TextBox>(f, "textBox_Formula").Text = "[长度]#";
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
            using (var answer = new MessageAnswer<FormCalc>())
            {
                Show(form, f =>
                {
                    Ctl<TextBox>(f, "txtFieldName").Text = "常数";
                    Ctl<ComboBox>(f, "comboBoxCalcTypes").SelectedIndex = (int)FieldType.CalcStatistics_Simple;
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
            var form = new FormCustom(CustomFieldDef.CreateNewField());
            DialogResult result;
            using (var answer = new MessageAnswer<FormCustom>())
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
