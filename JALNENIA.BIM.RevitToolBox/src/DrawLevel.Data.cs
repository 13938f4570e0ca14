/*
 * Keeps the level grid as the one record of levels, ordered low to high, and syncs it with two
 * comma-separated text boxes and a line preview. BandingRevitLevel must run before
 * CreateDataTableByRvtData, since it fills m_RvtLevelList, which the table is built from and
 * IntialDGVByDataTable copies into the grid. Pressing Enter in the name or story box validates the
 * text, writes it into rows, recomputes elevations upward from the first row and redraws. The
 * Set…ByDGV methods go the other way and reset m_OldLevelText and m_OldStoryText. CreateLevels
 * writes the rows to Revit in one transaction, and GetLzLevels and SetLevelNames carry names out
 * to LevelSet and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标高表的数据：由项目中的标高建表，标高名称与层高文本和表的联动、验证，预览，以及由表生成标高
    /// 表的每行是一个标高，由低到高：标高名称、层高（到上一层的距离，米）、标高值（米）
    /// </summary>
    public partial class DrawLevel
    {
        /// <summary>
        /// 默认层高（米）
        /// </summary>
        private const double DEFAULTSTORY = 3.0;

        /// <summary>
        /// 常用层高（米），层高列表的选项
        /// </summary>
        private static readonly double[] CENGGAOS = { 2.8, 2.9, 3.0, 3.3, 3.6, 3.9, 4.2, 4.5, 5.1 };

        /// <summary>
        /// Revit中名称不能含有的字符
        /// </summary>
        private static readonly char[] INVALIDNAMECHARS = "\\:{}[]|;<>?`~,".ToCharArray();

        /// <summary>
        /// These column indexes come from the grid's column enum, so they must follow the order in
        /// which the name, story and elevation columns are added to the grid.
        /// </summary>
        private const int COLHEAD = (int)LzDataGridViewLevel.EDataGridViewColumns.LevelHead;
        private const int COLSTORY = (int)LzDataGridViewLevel.EDataGridViewColumns.storyNumber;
        private const int COLVALUE = (int)LzDataGridViewLevel.EDataGridViewColumns.LevelValues;

        /// <summary>
        /// 标高名称已由标高名称文本框写入表中
        /// </summary>
        private bool m_txtBox_Level_Leave;

        /// <summary>
        /// 表中有数据的行（不含末尾供输入的新行）
        /// </summary>
        private List<DataGridViewRow> DataRows
        {
            // Rebuilt from the grid on every read, so loops that add or remove rows read it again
            // to get the new count.
            get { return this.lzDGV_LevelData.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).ToList(); }
        }

        #region 建表

        /// <summary>
        /// 读取当前项目的标高（由低到高）与标高类型，并给出常用层高
        /// </summary>
        private void BandingRevitLevel()
        {
            // Source for the story list: Name is the shown text (3.0 gives "3.0m") and Value is
            // the plain number ("3").
            DataTable cengGao = new DataTable();
            cengGao.Columns.Add("Name");
            cengGao.Columns.Add("Value");
            foreach (double story in CENGGAOS)
                cengGao.Rows.Add(story.ToString("0.0") + "m", story.ToString());
            this.CengGaoSource = cengGao;

            this.m_RvtLevelList = new List<Level>();
            this.m_RvtLevelTypeList = new List<LevelType>();
            // With no active document, both lists stay empty and the table built from them has no
            // rows.
            Document doc = IxreZoApp.UIDoc == null ? null : IxreZoApp.UIDoc.Document;
            if (doc == null)
                return;
            // Sorting by elevation gives the low-to-high row order that the story and elevation
            // columns depend on.
            this.m_RvtLevelList = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(level => level.Elevation).ToList();
            this.m_RvtLevelTypeList = new FilteredElementCollector(doc).OfClass(typeof(LevelType)).Cast<LevelType>().ToList();
        }

        /// <summary>
        /// 由项目的标高建表：名称、到上一标高的层高、标高值（米）；最高的标高取默认层高
        /// </summary>
        private DataTable CreateDataTableByRvtData()
        {
            DataTable table = new DataTable();
            table.Columns.Add("LevelHead", typeof(string));
            table.Columns.Add("storyNumber", typeof(double));
            table.Columns.Add("LevelValues", typeof(double));
            for (int i = 0; i < this.m_RvtLevelList.Count; i++)
            {
                // The elevation is scaled by INCHRATIORM and rounded to 3 places. The story is the
                // gap to the next level up: levels at 0 and 3.6 give stories 3.6 and, for the top
                // level, DEFAULTSTORY 3.0.
                double value = Math.Round(this.m_RvtLevelList[i].Elevation * INCHRATIORM, 3);
                double story = i + 1 < this.m_RvtLevelList.Count
                    ? Math.Round(this.m_RvtLevelList[i + 1].Elevation * INCHRATIORM - value, 3)
                    : DEFAULTSTORY;
                table.Rows.Add(this.m_RvtLevelList[i].Name, story, value);
            }
            return table;
        }

        private void IntialDGVByDataTable(DataTable table)
        {
            this.lzDGV_LevelData.Rows.Clear();
            // Each DataRow's item array is added in column order, so the table's columns must
            // match the grid's columns.
            foreach (DataRow row in table.Rows)
                this.lzDGV_LevelData.Rows.Add(row.ItemArray);
        }

        /// <summary>
        /// 楼层符号风格：复杂楼层符号不用层高（始终）列
        /// </summary>
        private void IntialFristRowStoryNumType(object style)
        {
            if (style == null)
                return;
            // The style object is converted to an int and cast to LevelHeadsTyle, and only
            // levelHDseven hides the story column.
            LevelHeadsTyle headStyle = (LevelHeadsTyle)Convert.ToInt32(style);
            this.lzDGV_LevelData.Columns[COLSTORY].Visible = headStyle != LevelHeadsTyle.levelHDseven;
        }

        /// <summary>
        /// 表中还没有标高时，建立首行（标高0），再更新文本框、其他控件和预览
        /// </summary>
        private void IntialFirsrRowData()
        {
            // An empty grid gets one row named by GetLevelName(0), which is "1F" when no naming
            // rule is set, at elevation 0.
            if (this.DataRows.Count == 0)
                this.lzDGV_LevelData.Rows.Add(this.GetLevelName(0), DEFAULTSTORY, 0.0);
            this.SetLevelTextByDGV();
            this.SetTextBoxValueByDGV();
            this.DgvLineOtherControls();
            this.DrawLevelPreview(0, this.GetLevelValesOfDGV());
        }

        /// <summary>
        /// 新标高的名称：前缀 + 层号 + 后缀，默认如“3F”
        /// </summary>
        private string GetLevelName(int rowIndex)
        {
            // A null prefix or suffix falls back to empty or "F", so row index 2 with no rule
            // gives "3F".
            return (this.m_prefixionName ?? "") + (rowIndex + 1) + (this.m_postfixName ?? "F");
        }

        #endregion

        #region 表与文本框

        /// <summary>
        /// 表 → 标高名称文本（逗号分隔），以及标高值与名称的对照表
        /// </summary>
        private void SetLevelTextByDGV()
        {
            this.m_LevelValNameTable = new Hashtable();
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in this.DataRows)
            {
                string name = Convert.ToString(row.Cells[COLHEAD].Value);
                names.Add(name);
                // Keyed by the elevation as a float, so lookups must use float keys. Two rows with
                // the same elevation leave only the later row's name.
                this.m_LevelValNameTable[Convert.ToSingle(row.Cells[COLVALUE].Value)] = name;
            }
            this.txt_Level.Text = string.Join(",", names);
            // Records the text just produced as the last synced value.
            this.m_OldLevelText = this.txt_Level.Text;
        }

        /// <summary>
        /// 表 → 层高文本：相邻两个标高之间的层高，逗号分隔
        /// </summary>
        private void SetTextBoxValueByDGV()
        {
            List<DataGridViewRow> rows = this.DataRows;
            // Only the gaps between levels are listed, so the top row's story is left out: rows
            // with stories 3, 3.3 and 3 give "3,3.3".
            this.txt_Story.Text = string.Join(",", rows.Take(Math.Max(0, rows.Count - 1)).Select(row => Convert.ToString(row.Cells[COLSTORY].Value)));
            this.m_OldStoryText = this.txt_Story.Text;
        }

        /// <summary>
        /// 层高文本 → 表：n个层高对应n+1个标高。行不够时按命名规则增加，多出的行删去；再由首行起重算标高值
        /// </summary>
        private void SetDGVValueByStoryText(string[] stories)
        {
            if (this.TxtStoryValidate(string.Join(",", stories)) == false)
                return;
            // Validation has passed, so the only blank that can remain is a trailing one, and it
            // is dropped before parsing.
            List<double> heights = stories.Where(story => story.Trim() != string.Empty).Select(story => Convert.ToDouble(story.Trim())).ToList();
            // The row count is forced to heights + 1. For "3,3.3", a two-row grid gets a third row
            // named by GetLevelName, and a five-row grid loses its two top rows.
            while (this.DataRows.Count < heights.Count + 1)
                this.lzDGV_LevelData.Rows.Add(this.GetLevelName(this.DataRows.Count), DEFAULTSTORY, 0.0);
            while (this.DataRows.Count > heights.Count + 1)
                this.lzDGV_LevelData.Rows.RemoveAt(this.DataRows.Count - 1);
            List<DataGridViewRow> rows = this.DataRows;
            // The top row keeps its own story, since that story is not part of the text.
            for (int i = 0; i < heights.Count; i++)
                rows[i].Cells[COLSTORY].Value = heights[i];
            // Row 0's elevation is the fixed base, and every row above it is rebuilt from it.
            this.CalculateLevelValueByStory(0);
            this.SetLevelTextByDGV();
            this.DgvLineOtherControls();
        }

        /// <summary>
        /// 由某行起，以层高重算其上各行的标高值：上一行的标高 = 本行的标高 + 本行的层高
        /// </summary>
        private void CalculateLevelValueByStory(int rowIndex)
        {
            List<DataGridViewRow> rows = this.DataRows;
            // A negative start is treated as 0. For example, row 0 at 0 with story 3 sets row 1 to
            // 3, and row 1 with story 3.3 sets row 2 to 6.3; rounding to 3 places removes
            // floating-point residue.
            for (int i = Math.Max(rowIndex, 0); i + 1 < rows.Count; i++)
            {
                double value = Convert.ToDouble(rows[i].Cells[COLVALUE].Value) + Convert.ToDouble(rows[i].Cells[COLSTORY].Value);
                rows[i + 1].Cells[COLVALUE].Value = Math.Round(value, 3);
            }
        }

        /// <summary>
        /// 标高名称文本 → 表
        /// </summary>
        private void SetDGVValueByLevelText(string[] names)
        {
            // Invalid text leaves the grid untouched and m_txtBox_Level_Leave unset.
            if (this.TxtLevelValidate(string.Join(",", names), 0) == false)
                return;
            this.SetDgvCellValueBySortLevel(names);
            this.m_txtBox_Level_Leave = true;
        }

        /// <summary>
        /// 按由低到高的顺序，把名称依次写入各行；空的名称不改
        /// </summary>
        private void SetDgvCellValueBySortLevel(string[] names)
        {
            List<DataGridViewRow> rows = this.DataRows;
            // Name i goes to the i-th level from the bottom. Names beyond the row count are
            // ignored, and rows past the last name keep their names.
            for (int i = 0; i < rows.Count && i < names.Length; i++)
            {
                if (names[i].Trim() != string.Empty)
                    rows[i].Cells[COLHEAD].Value = names[i].Trim();
            }
        }

        /// <summary>
        /// 标高名称文本框中回车：文本与表相连，写入表并预览；其他键记下当前文本
        /// </summary>
        private void TxtLevelDoLinkAge(bool isMultiline, KeyPressEventArgs e)
        {
            // KeyPress fires before the character is inserted, so for ordinary keys this saves the
            // text as it was before the key.
            if (e.KeyChar != (char)Keys.Enter)
            {
                this.m_OldLevelText = this.txt_Level.Text;
                return;
            }
            // When isMultiline is true, marking the event handled keeps the Enter character out of
            // the box.
            e.Handled = isMultiline;
            this.txt_Level.Tag = true;
            this.SetDGVValueByLevelText(this.txt_Level.Text.Split(','));
            this.DrawLevelPreview(0, this.GetLevelValesOfDGV());
        }

        /// <summary>
        /// 层高文本框中回车：文本与表相连，写入表并预览；其他键记下当前文本
        /// </summary>
        private void TxtStoryDolinkAge(bool isMultiline, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Enter)
            {
                this.m_OldStoryText = this.txt_Story.Text;
                return;
            }
            e.Handled = isMultiline;
            this.txt_Story.Tag = true;
            this.SetDGVValueByStoryText(this.txt_Story.Text.Split(','));
            this.DrawLevelPreview(-1, this.GetLevelValesOfDGV());
        }

        #endregion

        #region 验证

        /// <summary>
        /// 标高名称文本：各名称（末尾正在输入的空名称除外）不空、不含Revit不允许的字符，且互不相同
        /// </summary>
        private bool TxtLevelValidate(string text, int index)
        {
            List<string> names = text.Split(',').Select(name => name.Trim()).ToList();
            // A trailing empty entry is the name being typed after a final comma, so it is
            // dropped. "1F,2F," passes, while "1F,,2F" fails on its empty middle entry.
            if (names.Count > 1 && names[names.Count - 1] == string.Empty)
                names.RemoveAt(names.Count - 1);
            // An all-blank text passes, because text.Trim() is then empty.
            if (names.Any(name => name == string.Empty && text.Trim() != string.Empty))
                return false;
            if (names.Any(name => name.IndexOfAny(INVALIDNAMECHARS) >= 0))
                return false;
            // Duplicates fail: "1F,1F" has one distinct name for two entries.
            return names.Distinct().Count() == names.Count;
        }

        /// <summary>
        /// 表中一个标高名称：不空、不含Revit不允许的字符（含逗号），且与其他行的名称不同
        /// </summary>
        private bool TxtLevelValidateNew(string name, int rowIndex)
        {
            name = name.Trim();
            if (name == string.Empty || name.IndexOfAny(INVALIDNAMECHARS) >= 0)
                return false;
            // The edited row is excluded, so re-entering a row's own name passes, while taking
            // another row's name fails.
            return this.DataRows.Where(row => row.Index != rowIndex).All(row => Convert.ToString(row.Cells[COLHEAD].Value) != name);
        }

        /// <summary>
        /// 层高文本：各层高（末尾正在输入的空项除外）是大于0的数
        /// </summary>
        private bool TxtStoryValidate(string text)
        {
            List<string> stories = text.Split(',').Select(story => story.Trim()).ToList();
            // Split always yields at least one entry, so this index is in range. An empty text
            // becomes an empty list and passes.
            if (stories[stories.Count - 1] == string.Empty)
                stories.RemoveAt(stories.Count - 1);
            return stories.All(this.TxtStoryValidateNew);
        }

        /// <summary>
        /// 一个层高：大于0的数
        /// </summary>
        private bool TxtStoryValidateNew(string story)
        {
            double value;
            // "3.3" passes, while "0", "-3" and non-numbers fail.
            return double.TryParse(story.Trim(), out value) && value > 0;
        }

        #endregion

        #region 表格事件

        /// <summary>
        /// 开始编辑：编辑层高时，结束编辑后要重算其上的标高值
        /// </summary>
        private void lzDGV_Level_CellBeginEdit(LzDataGridViewLevel dgv, DataGridViewCellCancelEventArgs e, LzCell cell)
        {
            // Only an edit of a real cell in the story column sets the flag, and any other edit
            // clears it.
            this.m_isAddLevelValue = cell != null && e.ColumnIndex == COLSTORY;
        }

        /// <summary>
        /// 层高列的编辑控件是可编辑的文本框
        /// </summary>
        private void dgv_EditControlShowing(LzDataGridViewLevel dgv, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox textBox = e.Control as TextBox;
            // Editors in other columns keep whatever read-only state they already had.
            if (textBox != null && dgv.CurrentCell != null && dgv.CurrentCell.ColumnIndex == COLSTORY)
                textBox.ReadOnly = false;
        }

        /// <summary>
        /// 表中有标高时才能命名和确定
        /// </summary>
        private void DgvLineOtherControls()
        {
            // An empty grid disables naming and OK, so neither can run without levels.
            bool hasLevels = this.DataRows.Count > 0;
            this.btnLevelNameSet.Enabled = hasLevels;
            this.btn_OK.Enabled = hasLevels;
        }

        /// <summary>
        /// 在预览中画出各标高：一条水平线，按左、右的选择在线端标注标高值
        /// 预览控件只在窗口显示后可用，关闭（btn_Clean）后已释放
        /// </summary>
        private void DrawLevelPreview(int rowIndex, List<float> levelValues)
        {
            if (this.axLz_LevelView == null || this.axLz_LevelView.IsDisposed || !this.axLz_LevelView.Created)
                return;
            this.axLz_LevelView.ClearView();
            // Equal elevations are drawn once. Each level is a line from x 0 to x 20 at y equal to
            // its elevation, with marks at x 0 and/or x 20 according to the two check boxes.
            foreach (float value in levelValues.Distinct())
            {
                this.axLz_LevelView.LzLine(0, value, 20, value, 0);
                if (this.chk_Left.Checked)
                    this.axLz_LevelView.LzLevelMark(0, value, value, 0, 1, 0, "");
                if (this.chk_Right.Checked)
                    this.axLz_LevelView.LzLevelMark(20, value, value, 0, 0, 0, "");
            }
            // Zooms to fit everything drawn, then refreshes the view.
            this.axLz_LevelView.ZoomAll();
            this.axLz_LevelView.UpdateView();
        }

        #endregion

        #region 生成标高

        /// <summary>
        /// 由标高表生成标高：项目中已有同一标高值的标高改为表中的名称，其余新建
        /// </summary>
        /// <returns>新建的标高</returns>
        public List<Level> CreateLevels(Document doc)
        {
            // A snapshot of the project's levels taken before any new levels are created.
            List<Level> existing = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().ToList();
            List<Level> created = new List<Level>();
            using (Transaction trans = new Transaction(doc, "绘制标高"))
            {
                trans.Start();
                foreach (DataGridViewRow row in this.DataRows)
                {
                    // Dividing by INCHRATIORM reverses the scaling used when the table was built.
                    double elevation = Convert.ToDouble(row.Cells[COLVALUE].Value) / INCHRATIORM;
                    string name = Convert.ToString(row.Cells[COLHEAD].Value).Trim();
                    // The tolerance is 0.0005 in table units, half of the last digit kept by the
                    // 3-place rounding. A row therefore matches the level whose rounded value it
                    // came from.
                    Level level = existing.FirstOrDefault(item => Math.Abs(item.Elevation - elevation) < 0.0005 / INCHRATIORM);
                    if (level == null)
                    {
                        // Level.Create needs the transaction opened above.
                        level = Level.Create(doc, elevation);
                        created.Add(level);
                    }
                    // A blank name keeps Revit's existing name, and an equal name is not
                    // reassigned.
                    if (name != string.Empty && level.Name != name)
                        level.Name = name;
                }
                // If anything throws before Commit, disposing the started transaction rolls all of
                // its changes back.
                trans.Commit();
            }
            return created;
        }

        #endregion

        #region 楼层命名

        /// <summary>
        /// 表中各标高（标高值、名称），由高到低，供楼层命名（LevelSet）
        /// </summary>
        public List<LzLevel> GetLzLevels()
        {
            // Rows run from low to high, so Reverse gives the high-to-low order.
            return this.DataRows.Select(row => new LzLevel(Convert.ToDouble(row.Cells[COLVALUE].Value), Convert.ToString(row.Cells[COLHEAD].Value))).Reverse().ToList();
        }

        /// <summary>
        /// 楼层命名确定后：记下命名规则，把选中标高的新名称写入表
        /// </summary>
        public void SetLevelNames(LevelSet levelSet)
        {
            // The naming rule is stored here so that rows later added through GetLevelName follow
            // it.
            this.m_prefixionName = levelSet.GetPrefixionName();
            this.m_postfixName = levelSet.GetPostfixName();
            this.m_startName = levelSet.GetStartName();
            this.lzLevels = levelSet.SelectLzLevels.Where(level => level != null).ToList();
            this.levelNewNames = this.lzLevels.Select(level => level.PreviewName).ToList();
            foreach (LzLevel level in this.lzLevels)
            {
                // Rows are matched by exact equality between the stored elevation and level.Value.
                // A level with no matching row, or with an empty PreviewName, leaves the table
                // unchanged.
                DataGridViewRow row = this.DataRows.FirstOrDefault(item => Convert.ToDouble(item.Cells[COLVALUE].Value) == level.Value);
                if (row != null && !string.IsNullOrEmpty(level.PreviewName))
                {
                    row.Cells[COLHEAD].Value = level.PreviewName;
                    level.ReNameLzLevel();
                }
            }
            // Refreshes the name text and the elevation-to-name map from the renamed rows.
            this.SetLevelTextByDGV();
        }

        #endregion
    }
}
