/*
 * Shows a grid of code and tolerance rows plus a lead-line distance. On OK it writes the rows
 * whose code is not blank as a CSV into the temp folder and keeps the distance in moveHandBarDis.
 * Callers set moveHandBarDis before showing the form, because Load copies it into the spinner.
 * After the dialog closes they read Flag and moveHandBarDis.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 坡度公差表：编辑编号与公差，确定后写入临时文件夹的"坡度标记-ToleranceTable.csv"，供命令标注图纸。
    /// </summary>
    public class ToleranceForm : Form
    {
        public const string CsvName = "坡度标记-ToleranceTable.csv";

        readonly UIDocument _uiDoc;
        readonly string _famPath;
        readonly string _dirPath;
        readonly string _boardFamPath;

        public readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
        public readonly NumericUpDown _numMoveHandBarDis = new NumericUpDown { Dock = DockStyle.Top, Maximum = 10000, DecimalPlaces = 1 };
        public readonly Button _btnOK = new Button { Text = "确定", Dock = DockStyle.Bottom };
        public readonly Button _btnCancel = new Button { Text = "取消", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        public ToleranceForm(UIDocument uiDoc, string famPath, string dirPath, string boardFamPath)
        {
            _uiDoc = uiDoc;
            _famPath = famPath;
            _dirPath = dirPath;
            _boardFamPath = boardFamPath;
            Text = "坡度公差表";
            _grid.Columns.Add("Code", "编号");
            _grid.Columns.Add("Tolerance", "公差");
            Controls.Add(_grid);
            Controls.Add(new Label { Text = "引线移动距离(mm)：", Dock = DockStyle.Top });
            Controls.Add(_numMoveHandBarDis);
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
            CancelButton = _btnCancel;
            _btnOK.Click += btnOK_Click;
            // The value is capped at 10000 because that is the spinner's Maximum, and assigning a
            // larger remembered distance to Value would throw.
            Load += (s, e) => _numMoveHandBarDis.Value = (decimal)Math.Min(moveHandBarDis, 10000);
        }

        /// <summary>
        /// 确定后为 true；取消时为 null（不标注）。
        /// </summary>
        public bool? Flag { get; set; }

        /// <summary>
        /// 引线移动距离（毫米），在两次运行之间保留。
        /// </summary>
        public double moveHandBarDis { get; set; }

        void btnOK_Click(object sender, EventArgs e)
        {
            var csv = new StringBuilder("编号,公差\r\n");
            // The grid's trailing new-entry row is skipped. Convert.ToString turns an empty cell's
            // null into an empty string, so Trim below sees text rather than null.
            foreach (DataGridViewRow row in _grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow))
            {
                string code = Convert.ToString(row.Cells[0].Value), tolerance = Convert.ToString(row.Cells[1].Value);
                // Rows with a blank code are dropped and both cells are trimmed, so a row " A1 " /
                // "0.5 " is written as A1,0.5.
                if (code.Trim().Length > 0)
                    csv.Append(code.Trim()).Append(',').Append(tolerance.Trim()).Append("\r\n");
            }
            // The file name is fixed, so each OK overwrites the table left by the previous run.
            File.WriteAllText(Path.GetTempPath() + CsvName, csv.ToString(), Encoding.UTF8);
            moveHandBarDis = (double)_numMoveHandBarDis.Value;
            Flag = true;
            // Setting DialogResult closes the modal dialog, and OnFormClosed then leaves Flag
            // true.
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Any close other than OK, including Esc or the title-bar button, resets Flag to null.
            if (DialogResult != DialogResult.OK)
                Flag = null;
            base.OnFormClosed(e);
        }
    }
}
