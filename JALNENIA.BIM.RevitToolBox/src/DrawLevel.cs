/*
 * Runs the level-drawing dialog: a grid of level rows (head text, story number, level value) is
 * kept in step with two comma-separated text boxes, and most edits end by rebuilding those boxes
 * from the grid and redrawing the preview. Load wires the grid's edit, validation and key events,
 * fills the style list from the LevelHeadsTyle enum, binds the Revit levels and fills the grid,
 * then focuses the first head cell. The text-box key and leave handlers push text back into the
 * grid, while CellEndEdit and the add and delete handlers go the other way. The fields
 * m_DgvIsNeedValing, m_isAddLevelValue and m_CursorStartLocation carry state between these
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using JALNENIA.BIM.RevitCommonLib;
using AxLzAutoDxfLib;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class DrawLevel : RevitToolFormBase
    {
        #region 字段属性
        private const double INCHRATIORM = 0.3048;//转换为米
        readonly char[] CHARARRAYSPLIT = { ' ', '-', '_' };

        private AxLzAutoDxf axLz_LevelView;
        private CommandDrawLevel m_CmdDrawLevel;
        private List<LevelType> m_RvtLevelTypeList;
        private List<Level> m_RvtLevelList;

        /// <summary>
        /// 当single cell editing,表示不用验证数据
        /// </summary>
        private bool m_DgvIsNeedValing;

        /// <summary>
        /// The level text restored when txt_Level fails validation on a key press.
        /// </summary>
        private string m_OldLevelText;
        /// <summary>
        /// The story text restored when txt_Story fails validation on a key press.
        /// </summary>
        private string m_OldStoryText;
        /// <summary>
        /// A caret offset into txt_Story, taken on mouse down and moved to the end of the text on
        /// leave. A list click inserts its value at this offset.
        /// </summary>
        private int m_CursorStartLocation;
        private Hashtable m_LevelValNameTable;

        private string m_prefixionName;

        private string m_postfixName;

        private string m_startName;

        /// <summary>
        /// A one-shot flag: when it is set, the next CellEndEdit recalculates level values from the
        /// story numbers and then clears it.
        /// </summary>
        private bool m_isAddLevelValue;

        private List<LzLevel> lzLevels;
        private List<string> levelNewNames;
        private int info = 0;
        /// <summary>
        /// LzDataGridViewLevel控件
        /// </summary>
        public LzDataGridViewLevel LzDGVLevel
        { get { return this.lzDGV_LevelData; } }

        /// <summary>
        /// 楼层符号风格中，向左的风格种类值
        /// </summary>
        public int IsShowLeftNum
        { get { return this.chk_Left.Checked ? 0 : 1; } }

        /// <summary>
        /// 楼层符号风格中，向右的风格种类值
        /// </summary>
        public int IsShowRightNum
        { get { return this.chk_Right.Checked ? 0 : 1; } }

        public Hashtable LevelValNameTable
        { get { return this.m_LevelValNameTable; } }

        public DataTable CengGaoSource
        {
            get
            {
                // The getter never returns null, because it falls back to a new empty table when
                // DataSource is not a DataTable.
                return (this.lstCenGao.DataSource as DataTable ?? new DataTable());
            }
            set
            {
                // The bound table must have "Name" and "Value" columns, because the list shows
                // Name and lstCenGao_MouseClick inserts Value.
                this.lstCenGao.DataSource = value;
                this.lstCenGao.DisplayMember = "Name";
                this.lstCenGao.ValueMember = "Value";
            }
        }
        #endregion

        #region 构造函数
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawLevel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cdl"></param>
        public DrawLevel(CommandDrawLevel cdl):this()
        {
            // The stored command is used by btn_Clean_Click to close and clear when the form is
            // dismissed.
            this.m_CmdDrawLevel = cdl;
        }

        #endregion

        #region DrawLevel_FormLoad
        /// <summary>
        /// 界面窗口的加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawLevel_Load(object sender, EventArgs e)
        {
            #region 界面的预先设置
            ((ISupportInitialize)(this.lzDGV_LevelData.View)).BeginInit();
            // The grid view stays between BeginInit and EndInit while events are wired and data is
            // loaded, so its layout settles only once at the end.
            LzDataGridViewLevel lzdgv = this.lzDGV_LevelData;
            lzdgv.ColumnEdit += LzdataGriDview_AddClick;
            lzdgv.ColumnDelete += LzdataGriDview_DeleteClick;
            lzdgv.LzCellBeginEdit += lzDGV_LevelData_CellBeginEdit;
            lzdgv.LzCellEndEdit += lzDGV_LevelData_CellEndEdit;
            lzdgv.LzCellValidating += lzDGV_LevelData_CellValidating;
            lzdgv.LzEditingControlShowing += lzDGV_LevelData_EditingControlShowing;
            lzdgv.LzKeyUp += new System.Windows.Forms.KeyEventHandler(this.lzDGV_LevelData_KeyUp);

            // The list is cleared and then refilled from the enum members in declaration order.
            // Each item shows the member name with underscores turned into spaces, and its value
            // is the member's integer.
            cmbStyle.LzItems.Clear();
            foreach (LevelHeadsTyle levelStyle in Enum.GetValues(typeof(LevelHeadsTyle)))
            {
                cmbStyle.LzItems.Add(new LzComboBoxItem()
                {
                    Text = levelStyle.ToString().Replace("_", " "),
                    Value = (int)levelStyle
                });
            }

            // The Revit levels are bound before the grid is built from Revit data. The first-row
            // story type is set from the current style before the first row's data is filled.
            BandingRevitLevel();
            IntialDataGridView();

            IntialFristRowStoryNumType(cmbStyle.SelectedValue);
            IntialFirsrRowData();

            //设置cell光标的光标
            LzCell cell = this.lzDGV_LevelData[this.lzDGV_LevelData.FocusRowIndex, StaticStrings.DgvLevelHeadColIndex] as LzCell;
            // Focus and edit mode are set only when the focused row's head column holds an LzCell,
            // so the user can start typing the head text right away.
            if (cell != null)
            {
                lzdgv.Focus();
                this.lzDGV_LevelData.FocusCell(this.lzDGV_LevelData.FocusRowIndex, StaticStrings.DgvLevelHeadColIndex);
                this.lzDGV_LevelData.CurrentSelection.BeginEdit(false);
                this.lzDGV_LevelData.BeginEdit(false);
                cell.View.BeginEdit(false);
            }
            ((ISupportInitialize)(this.lzDGV_LevelData.View)).EndInit();
            #endregion
        }
        #endregion

        #region Level Datagridview Event

        /// <summary>
        /// 增加行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LzdataGriDview_AddClick(object sender, EventArgs e)
        {
            this.lzDGV_LevelData.Focus();
            this.lzDGV_LevelData.CurrentSelection.Clear();
            // The new row goes in before the current last row, which stays last. For example, with
            // 4 rows the insert is at index 3 and the old last row moves to index 4.
            int minRowIndex = this.lzDGV_LevelData.Rows.Count - 1;

            LzDataGridViewLevel currengGridView = this.lzDGV_LevelData;

            currengGridView.Rows.Insert(minRowIndex);

            this.lzDGV_LevelData.SetCellValueToPreviewText(minRowIndex);

            //设置新增行的值
            string[] Args = new string[2] { "", (Convert.ToSingle(currengGridView[minRowIndex - 1, (int)LzDataGridViewLevel.EDataGridViewColumns.LevelValues].Value) + 3).ToString() };
            currengGridView.UpdateRow(minRowIndex, Args);

            // The text boxes are rebuilt from the grid before the preview is drawn, so they show
            // the added row.
            this.SetLevelTextByDGV();
            this.SetTextBoxValueByDGV();

            //界面其他控件显示
            this.DgvLineOtherControls();
            //如果没有输入楼层文字，则应该设置了高度，然后预览
            this.DrawLevelPreview(0, this.GetLevelValesOfDGV());

            //设置光标位置在第一个cell
            this.lzDGV_LevelData.FocusCell(minRowIndex, StaticStrings.DgvLevelHeadColIndex);
        }

        /// <summary>
        /// 楼层符号设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLevelNameSet_Click(object sender, EventArgs e)
        {
            LevelSet frm = new LevelSet(this) { StartPosition = FormStartPosition.CenterParent };
            //如果开启过连接自动增量的功能，
            //那么在使用LevelSet修改完值后，那么应该使用这些值来修改标高符号
            if ((this.txt_Level.Text.Equals(string.Empty) == false) && this.txt_Level.Tag == null)
            {
                string[] levelArr = this.txt_Level.Text.Split(',');
                if (levelArr != null)
                {
                    SetDGVValueByLevelText(levelArr);
                    frm.NewCreateName = true;
                }
                LzDGVLevel.InvokeColumnValueChanged();
            }
            //如果开启过连接自动增量的功能，
            //那么在使用LevelSet修改完值后，那么应该修改标高符号
            if ((this.txt_Story.Text.Equals(string.Empty) == false) && this.txt_Story.Tag == null)
            {
                string[] levels = this.txt_Story.Text.Split(',');

                if (levels != null)
                {
                    SetDGVValueByStoryText(levels);
                    frm.NewCreateName = true;
                }

                LzDGVLevel.InvokeColumnValueChanged();
            }
            // The first row is rebuilt only when the dialog ends with OK; any other result leaves
            // the grid as the earlier steps set it.
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
                this.IntialFirsrRowData();
        }

        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LzdataGriDview_DeleteClick(object sender, EventArgs e)
        {
            // The selected cells are reversed so that rows are removed from the bottom up, and the
            // indexes of earlier rows stay valid while later ones go. Rows of read-only cells are
            // kept.
            IList<LzCell> listCell = ((IEnumerable<LzCell>)lzDGV_LevelData.CurrentSelection.GetSelectionCells()).Reverse<LzCell>().ToList<LzCell>();
            // The early return guarantees that listCell[0] exists further down.
            if (listCell.Count == 0)
                return;
            foreach (LzCell cell in listCell)
            {
                if (cell.LzReadOnly == false)
                {
                    this.lzDGV_LevelData.Rows.RemoveAt(cell.Row.Index);
                }
            }
            //通过行索引从DataGridView的Model中移除行
            this.lzDGV_LevelData.RemoveRowByView(listCell[0].View);

            //DataGridView的控件，以及所有绑定的文本的设置
            this.SetTextBoxValueByDGV();
            this.SetLevelTextByDGV();
            this.DgvLineOtherControls();
        }

        /// <summary>
        /// 如果不在编辑文本的Cell，则不用检查输入的数据，不用更新层高计算
        /// 如果是编辑文本模式，那么需要针对从高到低降排序，修改值，具体请看需求文档=>14号楼层符号风格=》需求说明
        /// 并且要针对文本控件，取出里面的值，补充层高再赋值给文本控件
        /// 备注：
        /// 可以采取trycath方法处理
        /// 1）如果刚开始就是编辑操作，输入新值，则文本控件的内容为空，则trycath里catch会捕获异常，不执行操作
        /// 2）如果在有内容的情况下操作，那么try语句就会执行，如果输入没问题，就可以获取层高；反之则catch捕获异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lzDGV_LevelData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // When the flag is false, which validation sets after an empty EditOnEnter value, this
            // one call only sets it back to true and skips the begin-edit checks.
            if (this.m_DgvIsNeedValing == false)
            {
                this.m_DgvIsNeedValing = true;
                return;
            }
            LzDataGridViewLevel dgv = (LzDataGridViewLevel)sender;
            LzCell cell = dgv[e.RowIndex, e.ColumnIndex] as LzCell;
            lzDGV_Level_CellBeginEdit(dgv, e, cell);
        }

        /// <summary>
        /// 单个Cell结束编辑，触发该事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lzDGV_LevelData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this.m_isAddLevelValue == true)
            {
                // The recalculation uses the edited row. If txt_Level already holds levels, the
                // grid is then re-synced from those comma-separated values.
                this.CalculateLevelValueByStory(e.RowIndex);

                if ((this.txt_Level.Text.Equals(string.Empty)) == false) //如果已经修改了高程则重新同步层高
                    this.SetDgvCellValueBySortLevel(this.txt_Level.Text.Split(','));
                this.m_isAddLevelValue = false;
            }

            //根据DatagridView修改完数据后的结果，转换为文本控件中的内容
            //标高和始终类型都会有体现
            SetLevelTextByDGV();
            SetTextBoxValueByDGV();

            //界面其他控件显示
            DgvLineOtherControls();
        }

        /// <summary>
        /// 编辑DGV后，应该重新绘制楼层符号，并将预览一并处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCell(object sender, DataGridViewCellEventArgs e)
        {
            DrawLevelPreview(e.RowIndex, this.GetLevelValesOfDGV());
        }

        /// <summary>
        /// 标高不能修改
        /// 始终的验证
        /// 标高：同步是指在layout中新增楼层文字时同步创建的是一样
        /// 始终：1 只能修改数值  2 验证数字有效性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lzDGV_LevelData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            LzDataGridViewLevel dgv = (LzDataGridViewLevel)sender;
            LzCell cell = dgv[e.RowIndex, e.ColumnIndex] as LzCell;

            // In EditOnEnter mode an empty value is accepted without checks, and the flag is
            // cleared so that the next CellBeginEdit skips its checks too.
            if (dgv.EditMode == DataGridViewEditMode.EditOnEnter)
            {
                if ((e.FormattedValue.Equals(string.Empty)))
                {
                    this.m_DgvIsNeedValing = false;
                    return;
                }
            }

            //非只读Cell验证
            if (cell.LzReadOnly == false)
            {
                //标高文本框里的值验证
                if (cell.ColumnIndex == ((int)LzDataGridViewLevel.EDataGridViewColumns.LevelHead))
                {
                    // m_txtBox_Level_Leave selects which validator checks the head text. A failure
                    // from either one cancels the edit, and the head column returns without
                    // further checks.
                    if (m_txtBox_Level_Leave == false)
                    {
                        if (this.TxtLevelValidate(e.FormattedValue.ToString(), e.RowIndex) == false)
                            e.Cancel = true;
                    }
                    else
                    {
                        if (this.TxtLevelValidateNew(e.FormattedValue.ToString(), e.RowIndex) == false)
                            e.Cancel = true;
                    }
                    return;
                }

                //始终文本框里的值验证
                if (cell.ColumnIndex == ((int)LzDataGridViewLevel.EDataGridViewColumns.storyNumber))
                {
                    // Story numbers that fail validation cancel the edit. Columns other than head
                    // and story fall through with no check at all.
                    if (this.TxtStoryValidateNew(e.FormattedValue.ToString()) == false)
                    {
                        e.Cancel = true;
                    }
                    else
                        return;
                }
            }
            else
            {
                // Edits to read-only cells are always cancelled.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// DataGridView显示editControl事件
        /// 目的：始终这一列的editControl是textbox
        /// DateGridView的EditControl是动态创建的，所以每次重新编辑控件时需要
        /// 再次将始终设置为可编辑的文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lzDGV_LevelData_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            LzDataGridViewLevel dgv = (LzDataGridViewLevel)sender;
            // The editing control is created fresh for each edit, so this setup runs every time
            // one is shown.
            dgv_EditControlShowing(dgv, e);
        }

        #endregion
        
        #region Txt_Story
        /// <summary>
        /// 方便根据鼠标定位到标高的始终
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstCenGao_MouseClick(object sender, MouseEventArgs e)
        {
            // Inserts the selected storey value at the recorded caret position, replacing nothing.
            txt_Story.Select(this.m_CursorStartLocation, 0);
            // lstCenGao's SelectedValue comes from the "Value" column of CengGaoSource.
            this.txt_Story.SelectedText = this.lstCenGao.SelectedValue.ToString();
            txt_Story.Focus();
        }

        /// <summary>
        /// 用户输入验证
        /// 始终和层高文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Story_KeyPress(object sender, KeyPressEventArgs e)
        {
            //判断DataGridView，如果只有标高和始终两行
            //才可以flip，如果添加最后一行的话，都不可以flip了
            if ((e.KeyChar == Convert.ToChar(13)) &&
            (lzDGV_LevelData.Bounds.Size. Equals(StaticStrings.DgvSizeOfFlip)))
            {
                this.chk_Left.Checked = !this.chk_Left.Checked;
                this.chk_Right.Checked = !this.chk_Right.Checked;
                this.DrawLevelPreview(-1, this.GetLevelValesOfDGV());
            }
            else if (this.txt_Story.Multiline)
            {
                // In multiline mode the whole text is checked. Invalid text is replaced with
                // m_OldStoryText, while valid text runs the linkage with true. Single-line mode
                // runs the linkage with false and does no check here.
                if (this.TxtStoryValidate(this.txt_Story.Text.ToString()) == false)
                    this.txt_Story.Text = this.m_OldStoryText;
                else
                    TxtStoryDolinkAge(true, e);
            }
            else
            {
                TxtStoryDolinkAge(false, e);
            }
        }

        /// <summary>
        /// 多行文本框离开
        /// 如果记录的tag不为null,那么说明全自动化开起与多行文本相连接的状态已经成功创建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Story_Leave(object sender, EventArgs e)
        {
            // Only a multiline box whose Tag is set writes its values into the grid. Moving the
            // caret offset to the text length makes the next list click append at the end.
            if (this.txt_Story.Multiline && (this.txt_Story.Tag != null))
            {
                string[] storynumber = this.txt_Story.Text.Split(',');
                this.SetDGVValueByStoryText(storynumber);
                this.DrawLevelPreview(-1, this.GetLevelValesOfDGV());
                this.m_CursorStartLocation = this.txt_Story.Text.Length;
            }
        }

        /// <summary>
        /// 记录文本框的鼠标定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Story_MouseDown(object sender, MouseEventArgs e)
        {
            // The caret position is taken on mouse down, before the list click that uses it.
            this.m_CursorStartLocation = this.txt_Story.SelectionStart;
        }

        #endregion

        #region Txt_Level
        private void txt_Level_KeyPress(object sender, KeyPressEventArgs e)
        {
            //文本框输入时的有效性验证规则
            if (this.txt_Level.Multiline == true)
            {
                // Empty multiline text skips both validation and linkage. Note that
                // m_CursorStartLocation is passed as the validator's second argument.
                if (this.txt_Level.Text.Equals(string.Empty) == false)
                {
                    if (this.TxtLevelValidate(this.txt_Level.Text.ToString(), this.m_CursorStartLocation) == false)
                        this.txt_Level.Text = this.m_OldLevelText;
                    else
                        TxtLevelDoLinkAge(true, e); //验证通过后，执行文本框与DataGridView的关联操作
                }
            }
            else
            {
                TxtLevelDoLinkAge(false, e);
            }
        }

        /// <summary>
        /// 多行文本框离开时，不用验证数据，该数值会取标高标准文本中最后记录的值
        /// 数据验证已经在TextChanging做了验证了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Level_Leave(object sender, EventArgs e)
        {
            if ((this.txt_Level.Multiline == true) && (this.txt_Level.Tag != null))
            {
                // Level values go into the grid and the preview is redrawn before the
                // column-changed event is raised, so its listeners see the new values.
                this.SetDGVValueByLevelText(this.txt_Level.Text.Split(','));
                this.DrawLevelPreview(0, this.GetLevelValesOfDGV());
                this.m_CursorStartLocation = this.txt_Level.Text.Length;
                this.lzDGV_LevelData.InvokeColumnValueChanged();
            }
        }


        #endregion

        #region Checkbox Eevnt

        /// <summary>
        /// 将原来层标高显示图号图标全部垂直翻转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_Left_CheckedChanged(object sender, EventArgs e)
        {
            //为了方便图纸管理楼层符号显示顺序通过在同一条线上做选择相反选择
            this.chk_Right.CheckedChanged -= new EventHandler(this.chk_Right_CheckedChanged);
            this.chk_Right.Checked = !this.chk_Left.Checked;
            this.chk_Right.CheckedChanged += new EventHandler(this.chk_Right_CheckedChanged);
            this.DrawLevelPreview(0, this.GetLevelValesOfDGV());
        }

        /// <summary>
        /// 1 将原来层标高显示图号图标全部垂直翻转
        /// 2 连接外部控件的复选状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_Right_CheckedChanged(object sender, EventArgs e)
        {
            //为了方便图纸管理楼层符号显示顺序通过在同一条线上做选择相反选择
            this.chk_Left.CheckedChanged -=new EventHandler(this.chk_Left_CheckedChanged);
            // This mirrors chk_Left_CheckedChanged: the detach, set and reattach steps keep Left
            // the opposite of Right without re-entering.
            this.chk_Left.Checked = !this.chk_Right.Checked;
            this.chk_Left.CheckedChanged += new EventHandler(this.chk_Left_CheckedChanged);
            this.DrawLevelPreview(0, this.GetLevelValesOfDGV());
        }

        #endregion

        #region ToolStrip Evnt
        /// <summary>
        /// 命令关闭时，释放AxLzAutoDxf和组计的所有资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Clean_Click(object sender, EventArgs e)
        {
            // The preview control releases its resources and is disposed before the command closes
            // and clears.
            this.axLz_LevelView.ReleaseResource();
            this.axLz_LevelView.Dispose();
            this.m_CmdDrawLevel.CloseAndClear();
        }

        /// <summary>
        /// 命令界面的高度大小控制
        /// 主要是用于标高层高表的宽度大小的自动控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawLevel_Resize(object sender, EventArgs e)
        {
            // The width left after the row header is split evenly over three columns. For example,
            // a 400-wide grid with a 100-wide header gives 100 per column.
            this.lzDGV_LevelData.DefaultColumnWidth = (this.lzDGV_LevelData.Width - this.lzDGV_LevelData.ColumHeadWith) / 3;
        }
        #endregion

        #region DataGridVIew 快捷键
        /// <summary>
        /// 控制用户使用快捷键，具体请看需求文档--12 界面说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lzDGV_LevelData_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Enter adds a row with null sender and args. Because KeyCode is still Enter, the
            // Enter branch below then runs as well.
            if (e.Control && e.KeyCode == Keys.Enter)
                LzdataGriDview_AddClick(null, null);
            if (e.KeyCode == Keys.Enter)
            {
                // In column 2, the value shown is the previous row's value plus the entered value.
                // For example, 3 plus 3.5 shows 6.5. The first row has no previous row and adds 0.
                if (lzDGV_LevelData != null && lzDGV_LevelData.CurrentCellAddress.X == 2)
                {
                    LzCell lzCell = lzDGV_LevelData.CurrentCell as LzCell;
                    if (lzCell != null)
                    {
                        Single getValue = (lzCell.Row.Index > 0 ? Convert.ToSingle(this.lzDGV_LevelData[lzCell.Row.Index - 1, lzCell.Column.Index].Value) : 0)
                        + Convert.ToSingle(lzCell.View.ValueText);
                        // The tip window is shown at a fixed rectangle, with two text items at the
                        // same offset.
                        System.Drawing.Rectangle rect= new System.Drawing.Rectangle(300, 200, 100, 30);
                        TipWindow tipWindow = new TipWindow(rect);
                        tipWindow.ShowWindow(new List<TipString>()
                        {
                           new TipString(){BackColor = System.Drawing.Color.Blue,Text="当前值:",TextColor = System.Drawing.Color.Yellow,FontSize=10,X=15,Y=65},
                           new TipString(){BackColor = System.Drawing.Color.Blue,Text=getValue+"",TextColor = System.Drawing.Color.Yellow,FontSize=10,X=15,Y=65}
                        });
                    }
                }
                else
                {
                    LzDataGridViewLevel dgv = sender as LzDataGridViewLevel;
                    dgv.CurrentSelection.Clear();
                    dgv.CurrentSelection.EnableMultiSelection = false;
                    List<int> ii = new List<int>();

                    // Moves the editor from the first selected column to the next column, wrapping
                    // to column 0 after the last one. The loop stops after its first pass.
                    // The DataGridView has one editing control for the whole grid: a column's editor
                    // is kept in its Tag.
                    foreach (int ij in dgv.CurrentSelection.SelectionColumns)
                    {
                        ii.Add(ij);
                        this.LzDGVLevel.Columns[ij].Tag = null;
                    }
                    // The selection was cleared just above: SelectionColumns then holds the current
                    // cell's column.
                    int iNext = ii[0] + 1 >= this.LzDGVLevel.ColumnsCount ? 0 : ii[0] + 1;
                    foreach (var tt in ii)
                    {
                        iNext = ii[0] + 1 >= this.LzDGVLevel.ColumnsCount ? 0 : ii[0] + 1;
                        this.LzDGVLevel.Columns[iNext].Tag=
                            this.LzDGVLevel.Columns[tt].Tag;
                        dgv.Columns[tt].Tag=null;
                        break;
                    }

                    dgv.CurrentSelection.EnableMultiSelection = false;
                    dgv.CurrentSelection.SelectRowWithNoData = false;
                    // Focus moves down one row, wrapping from the last row to row 0. For example,
                    // with 5 rows the focus goes from row 4 to row 0.
                    dgv.FocusCell(this.LzDGVLevel.FocusRowIndex==this.LzDGVLevel.Rows.Count-1?0: this.LzDGVLevel.FocusRowIndex + 1, iNext);
                    dgv.Selection.SetSelection(dgv.FocusRowIndex, iNext);
                    
                }
            }
        }
        #endregion

        #region CmbStyle楼层符号风格
        /// <summary>
        /// 如果使用复杂楼层符号，那么不能用始终.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkLevelStyle_CheckedChanged(object sender, EventArgs e)
        {
            // The panel's visibility and the validation flag follow the checkbox. The first row's
            // type becomes levelHDseven when it is checked and HeightRight otherwise, and the
            // row's data is then rebuilt.
            this.panel_holder.Visible = this.chkLevelStyle.Checked;
            this.m_DgvIsNeedValing = this.chkLevelStyle.Checked;
            this.IntialFristRowStoryNumType(this.chkLevelStyle.Checked
                ? (LevelHeadsTyle.levelHDseven)
                : (LevelHeadsTyle.HeightRight));
            this.IntialFirsrRowData();
        }

        private void cmbStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same two calls as in Load run here, type first and then data, so the first row
            // matches the new style.
            this.IntialFristRowStoryNumType(this.cmbStyle.SelectedValue);
            this.IntialFirsrRowData();
        }
        #endregion

        #region 数值转换接口类型
        /// <summary>
        /// 方便提供其他类处理
        /// 供其他类显示空间，获取DataGridView的标高层记录
        /// </summary>
        /// <returns></returns>
        public List<float> GetLevelValesOfDGV()
        {
            List<float> levelValList = new List<float>();
            for (int i = 0; i < this.lzDGV_LevelData.Rows.Count; i++)
            {
                // Each row gives one float from the level value column. A null value converts to
                // 0, while text that is not numeric throws from Convert.ToSingle.
                levelValList.Add(Convert.ToSingle(this.lzDGV_LevelData[i, StaticStrings.DgvLevelValueColIndex].Value));
            }
            return levelValList;
        }

        #endregion

        #region 处理数据
        
        /// <summary>
        /// 初始化DataGridView中标高信息，包括层高，始终，标高符号等信息
        /// 在命令窗口打开时，参数为空;否则进行最后一次记录读取和记录
        /// </summary>
        private void IntialDataGridView()
        {
            // CengGaoSource never returns null, so this block runs every time the grid is
            // initialised.
            if (null != this.CengGaoSource)
            {
                // A table is built from the Revit data, and the grid is then filled from it.
                DataTable newTable = CreateDataTableByRvtData();
                IntialDGVByDataTable(newTable);
            }
        }
        #endregion

        /// <summary>
        /// 修改数据的委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DelModifyData(object sender, DataGridViewCellEventArgs e);
    }
}
