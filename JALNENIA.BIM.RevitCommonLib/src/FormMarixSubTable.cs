/*
 * Dialog for naming a matrix table column. Each constructor builds an LZMarixTableDefine, points
 * CalcProp at it, and then lays out a name box prefilled with its ColumnName above a list of the
 * field names it spans. OK writes the trimmed text back as the name and closes with OK, so an
 * all-blank entry gives an empty name. Cancel leaves the name as the constructor set it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 矩阵表格窗口：给矩阵表格起名，列出其行列字段。确定后 CalcProp 为这一矩阵表格列。
    /// </summary>
    public class FormMarixSubTable : System.Windows.Forms.Form
    {
        private readonly TextBox textBoxName = new TextBox();
        private readonly ListBox listBoxItems = new ListBox();

        /// <summary>
        /// 以一个字段为行的矩阵表格。
        /// </summary>
        public FormMarixSubTable(LZColumnDefine column) : this(column, new List<string> { column.SourceType })
        {
        }

        /// <summary>
        /// 以 column 为行、sourceTypes 为各列的矩阵表格。
        /// </summary>
        public FormMarixSubTable(LZColumnDefine column, List<string> sourceTypes)
        {
            editTable = LitJsonUtility.CreateSubTable(column);
            editTable.ColumnSourceType = EnumColumnSoureType.MatrixTable;
            editTable.ColumnName = column.ColumnName + "矩阵";
            // The field names are joined with commas, so ["A","B"] gives "A,B".
            editTable.NestTypeItemName = string.Join(",", sourceTypes);
            CalcProp = editTable;
            InitializeComponent(sourceTypes);
        }

        /// <summary>
        /// 类别中一个参数的矩阵表格。
        /// </summary>
        public FormMarixSubTable(Category category, RevitParamComponent param)
        {
            editTable = new LZMarixTableDefine
            {
                ColumnSourceType = EnumColumnSoureType.MatrixTable,
                ColumnName = param.Name,
                SourceType = param.FieldId,
                NestTypeItemName = param.Name,
                ColumnScheduleUid = category.Id.IntegerValue.ToString()
            };
            CalcProp = editTable;
            InitializeComponent(new List<string> { param.Name });
        }

        /// <summary>
        /// 编辑中的矩阵表格。
        /// </summary>
        public LZMarixTableDefine editTable { get; private set; }

        /// <summary>
        /// CalcProp starts as the same object as editTable, so the OK handler renames editTable
        /// unless a caller has replaced CalcProp.
        /// </summary>
        public LZColumnDefine CalcProp { get; set; }

        private void InitializeComponent(List<string> items)
        {
            Text = "矩阵表格";
            ClientSize = new System.Drawing.Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            var label = new Label { Text = "表格名称:", AutoSize = true, Location = new System.Drawing.Point(12, 15) };
            textBoxName.SetBounds(80, 12, 208, 21);
            textBoxName.Text = editTable.ColumnName;
            listBoxItems.SetBounds(12, 42, 276, 170);
            listBoxItems.Items.AddRange(items.ToArray());
            var btnOK = new Button { Text = "确定", Bounds = new System.Drawing.Rectangle(132, 224, 75, 23) };
            btnOK.Click += (s, e) =>
            {
                CalcProp.ColumnName = textBoxName.Text.Trim();
                DialogResult = DialogResult.OK;
            };
            var btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(213, 224, 75, 23) };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { label, textBoxName, listBoxItems, btnOK, btnCancel });
        }
    }
}
