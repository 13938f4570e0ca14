using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.UI;
using SourceGrid;
using Control = System.Windows.Forms.Control;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Window listing the family instances that need openings, and the options of smart openings
    /// (CommandSmartPunch) on the tab page below. Grid layout: rows 0 and 1 are
    /// headers, and columns 0 and 1 hold the merged sequence number. Data columns start at index 2.
    /// The last two columns are 安装情况 and 类型标记.
    /// </summary>
    public class PunchForm : RevitToolFormBase
    {
        private Document m_doc;
        private ShrinkHelper m_shrinkHelper;
        private readonly PunchBusinessLogic m_punBusLog;

        /// <summary>
        /// LocateController reaches the active UIDocument through this. PunchForm_FormClosed calls
        /// ExpandForm on it, so it is expected to be set before the form closes.
        /// </summary>
        public ShrinkHelper ShrinkPunchForm
        {
            get { return m_shrinkHelper; }
            private set { m_shrinkHelper = value; }
        }

        //遥控父类，开窗的时候设置它，方便在modal窗口调用
        public JALNENIA.BIM.RevitCommonLib.RevitModalLessEvent RvtModLessEvent { get; set; }
        // 获取要开窗族实例的选中id信息
        public int HitId { get; set; }
        //获取开窗族ids
        public IList<int> PunchIds { get; set; }
        public DataTable Table { get; set; }
        public TextNoteType TextType { get; set; }
        /// <summary>
        /// Leaves m_doc and m_punBusLog unset. IntialTextTypeComBox and
        /// chkOpeningTag_CheckedChanged both dereference them.
        /// </summary>
        public PunchForm()
        {
            InitializeComponent();
        }
        
        // 构造方法
        public PunchForm(PunchBusinessLogic pbl, Document doc)
        {
            InitializeComponent();
            m_doc = doc;
            m_punBusLog = pbl;
        }

        /// <summary>
        /// 智能开洞：操作当前文档
        /// </summary>
        public PunchForm(UIApplication uiApp)
            : this(new PunchBusinessLogic { UiDocument = uiApp.ActiveUIDocument }, uiApp.ActiveUIDocument.Document)
        {
            ShrinkPunchForm = new ShrinkHelper(this, uiApp.ActiveUIDocument);
        }

        #region 智能开洞

        /// <summary>
        /// 要开洞的管线：选中的第一根管线，没有选中时为当前视图中的第一根管线
        /// </summary>
        public MEPCurve MepCurve { get; private set; }

        /// <summary>
        /// MepCurve的截面尺寸(毫米)
        /// </summary>
        public MepCurveDimension DimMepCrv { get; private set; }

        /// <summary>
        /// 碰撞检查方式：0 不检查，1 实时检查，2 在剖面、立面中用圆弧标出碰撞
        /// </summary>
        public int HitBehaviorMode
        {
            get { return cmbHitBehavior.SelectedIndex; }
            set { cmbHitBehavior.SelectedIndex = value; }
        }

        /// <summary>
        /// 是否合并相邻洞口
        /// </summary>
        public bool isConsolidateOpening
        {
            get { return chkConsolidate.Checked; }
            set { chkConsolidate.Checked = value; }
        }

        /// <summary>
        /// 0 关闭窗口时开洞，1 只定位不开洞
        /// </summary>
        public int IsLocated
        {
            get { return chkLocated.Checked ? 1 : 0; }
        }

        /// <summary>
        /// 1 保留实体切割，0 不切割
        /// </summary>
        public int ModelCut
        {
            get { return chkModelCut.Checked ? 1 : 0; }
        }

        /// <summary>
        /// 取得当前视图中要开洞的管线及其尺寸
        /// </summary>
        public void AddMEPViewContext()
        {
            var selected = m_punBusLog.SelectedMepCurves();
            MepCurve = selected.Count > 0 ? selected[0]
                : new FilteredElementCollector(m_doc, m_doc.ActiveView.Id).OfClass(typeof(MEPCurve)).Cast<MEPCurve>().FirstOrDefault();
            if (MepCurve == null)
            {
                lbMepCurve.Text = "没有管线";
                return;
            }

            DimMepCrv = new MepCurveDimension(MepCurve);
            lbMepCurve.Text = DimMepCrv.Shape == ConnectorProfileType.Rectangular
                ? string.Format("{0}: {1}×{2} mm", MepCurve.Name, DimMepCrv.Width, DimMepCrv.Height)
                : string.Format("{0}: Ø{1} mm", MepCurve.Name, DimMepCrv.Diameter);
        }

        /// <summary>
        /// 当前视图不能开洞时停用该页的功能
        /// </summary>
        public void DisableModuleByCurrentView(int tabIndex)
        {
            tabControl1.TabPages[tabIndex].Enabled = false;
        }

        #endregion

        /// <summary>
        /// 显示开窗族可开窗族及类型信息
        /// </summary>
        /// <param name="openInfos"></param>
        public void DisplayOpenInfo(List<string> openInfos)
        {
            // Each entry must be "family,type" with at least one comma, or Split(',')[1] throws.
            // For example, "A,B" is shown as "-族: A  ; 类型: B".
            lbOpenInfo.Items.Clear();
            foreach (var s in openInfos)
            {
                lbOpenInfo.Items.Add(string.Format("-族: {0}  ; 类型: {1}", s.Split(',')[0], s.Split(',')[1]));
            }
        }

        /// <summary>
        /// 设置开窗族实例的洞口尺寸
        /// </summary>
        /// <param name="punchShape">尺寸形状</param>
        /// <param name="strDiameter">直径</param>
        /// <param name="strWidth">宽</param>
        /// <param name="strHeight">高</param>
        /// <param name="strOffset">顶板偏差</param>
        public void SetCellValue(string punchShape, string strDiameter, string strWidth, string strHeight,
            string strOffset)
        {
            // Writes column 9 of rows 2 to 6. The grid must already have at least 7 rows and 10
            // columns.
            grid1[2, 9].Value = punchShape;
            grid1[3, 9].Value = strDiameter;
            grid1[4, 9].Value = strWidth;
            grid1[5, 9].Value = strHeight;
            grid1[6, 9].Value = strOffset;
        }

        /// <summary>
        /// 设置是否带标记
        /// </summary>
        public void SetIsHaveTag(bool haveTag)
        {
            // Setting Checked raises CheckedChanged only when the value actually changes. That
            // handler also updates m_punBusLog.UseOpeningTag.
            chkOpeningTag.Checked = haveTag;
            grpTag.Enabled = haveTag;
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        /// <param name="dt"></param>
        private void IntialSoureGrid(DataTable dt)
        {
            // dt must carry string columns "ID", "形状" and "族". A column whose name before the
            // first '_' is 形状 is mandatory.
            string hitColumn;
            string punchColumn;

            IntialTextTypeComBox();

            #region == 分类表格 ==

            //预留洞口和碰撞统计表为两种不同格式，需要判断是哪种表格格式
            DifferentiateColumn(dt, out punchColumn, out hitColumn);

            //预留洞口表格
            if (punchColumn == null)
            {
                throw new Exception("Couln't find column:穿板类型!");
            }

            var dataTable = dt;

            #endregion

            // This first sizing gives two header rows so the header cells can be assigned before
            // the merged row count is known. The extra 4 columns are 2 for the sequence number and
            // 2 trailing ones. For example, 8 data columns give 12 grid columns: 0–1 sequence, 2–9
            // data, 10 install status, 11 type tag.
            grid1.Redim(2, dataTable.Columns.Count + 4);

            #region == 表头 ==

            grid1[0, 0] = new SourceGrid.Cells.ColumnHeader("序号") { RowSpan = 2, ColumnSpan = 2 };
            grid1[0, dataTable.Columns.Count + 2] = new SourceGrid.Cells.ColumnHeader("安装情况") { RowSpan = 2 };
            grid1[0, dataTable.Columns.Count + 3] = new SourceGrid.Cells.ColumnHeader("类型标记") { RowSpan = 2 };

            for (var i = 0; i < dataTable.Columns.Count; i++)
            {
                grid1[0, i + 2] = new SourceGrid.Cells.ColumnHeader(dataTable.Columns[i].ColumnName) { RowSpan = 2 };
            }

            #endregion

            #region 填充内容

            #region 合并行和列

            // Rows are grouped by ID and the first row of each group is kept. The first row is
            // kept even if its own 形状 is empty, as long as some row in the group has one. A group
            // with no 形状 at all throws, naming the 族 of its first row. The query is lazy, so this
            // exception surfaces inside CopyToDataTable.
            var merge = dataTable.AsEnumerable().GroupBy(r => r.Field<string>("ID")).Select(group =>
            {
                var shape = group.Select(r => r.Field<string>("形状"));
                if (shape.Any(r => !string.IsNullOrEmpty(r)))
                {
                    return group.First();
                }

                var exception = group.Select(r => r.Field<string>("族"));
                throw new Exception("预留洞口表格中" + exception.First() + "族不存在！");
            });
            
            // CopyToDataTable throws InvalidOperationException when dt has no rows.
            Table = merge.CopyToDataTable();

            // Two header rows plus one row per merged ID.
            grid1.Redim(Table.Rows.Count + 2, Table.Columns.Count + 4);

            #endregion

            //循环赋值
            for (var j = 0; j < Table.Rows.Count; j++)
            {
                // Sequence numbers are 1-based and span columns 0 and 1.
                grid1[j + 2, 0] = new SourceGrid.Cells.Cell(j + 1) { ColumnSpan = 2 };

                for (var i = 0; i < Table.Columns.Count; i++)
                {
                    if (Table.Columns[i].ColumnName == "IsHosted")
                    {
                        // IsHosted is stored as 0/1 and shown as 1/2 in the combo box. A DBNull
                        // value makes Convert.ToInt32 throw.
                        grid1[j + 2, i + 2] = new SourceGrid.Cells.Cell(Convert.ToInt32(Table.Rows[j][i]) + 1,
                            new SourceGrid.Cells.Editors.ComboBox(typeof(int), new[] { 1, 2 }, true));
                        grid1[j + 2, i + 2].AddController(new ComboBoxController());
                    }
                    else
                    {
                        grid1[j + 2, i + 2] = new SourceGrid.Cells.Cell(Table.Rows[j][i], typeof(string));
                        grid1[j + 2, i + 2].AddController(new CellValidateController());
                    }
                }

                // Install status and type tag start empty for every row.
                grid1[j + 2, Table.Columns.Count + 2] = new SourceGrid.Cells.Cell(string.Empty);
                grid1[j + 2, Table.Columns.Count + 3] = new SourceGrid.Cells.Cell(string.Empty, typeof(string));
            }

            #endregion

            // Cells are sized to content first, then columns are stretched to fill the width.
            grid1.AutoSizeCells();
            grid1.AutoStretchColumnsToFitWidth = true;
            grid1.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// 获取表格
        /// </summary>
        /// <param name="groups"></param>
        /// <returns></returns>
        private string GetConstructionSize(IGrouping<string, DataRow> groups)
        {
            // Copies the size fields of the group's first row into the fixed cells. It returns the
            // group's "Id" values, one per line. AppendLine uses Environment.NewLine, which is the
            // separator LocateController splits on.
            var builder = new StringBuilder();

            var punchShape = groups.Select(r => r.Field<string>("形状"));
            var diameter = groups.Select(r => r.Field<string>("直径(mm)"));
            var width = groups.Select(r => r.Field<string>("宽度(mm)"));
            var height = groups.Select(r => r.Field<string>("高度(mm)"));
            var offset = groups.Select(r => r.Field<string>("偏移量(mm)"));

            SetCellValue(punchShape.First(), diameter.First(), width.First(),
                height.First(), offset.First());

            foreach (var group in groups)
            {
                builder.AppendLine(group.Field<string>("Id"));
            }

            return builder.ToString();
        }

        /// <summary>
        ///     窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PunchForm_Load(object sender, EventArgs e)
        {
            Icon = ContextualHelpUtility.smallIcon;

            // The text type combo box is only filled when PunchIds has been assigned.
            if (null == PunchIds) return;

            IntialTextTypeComBox();
        }

        private void IntialTextTypeComBox()
        {
            // "Tags11" is preselected when present; otherwise the first type is selected. The
            // fallback runs after the first Add, and a later "Tags11" still overrides it. With no
            // text note types the box stays empty with no selection.
            cmbTagType.Items.Clear();

            var textTypeCurve =
               m_doc.VisableElements<TextNoteType>(false).ToArray();

            foreach (var txt in textTypeCurve)
            {
                if (txt.Name == "Tags11")
                {
                    cmbTagType.SelectedIndex = cmbTagType.Items.Add(txt.Name);
                }
                else
                    cmbTagType.Items.Add(txt.Name);

                if (cmbTagType.SelectedIndex == -1)
                    cmbTagType.SelectedIndex = 0;

            }
        }
        /// <summary>
    ///     打开表格
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var of = new OpenFileDialog
            {
                Filter = @"Excel表格(*.xls,*.xlsx)|*.xls;*.xlsx",
                Multiselect = false
            };

            if (of.ShowDialog() != DialogResult.OK) return;
            txtFilePath.Text = of.FileName;
        }

        /// <summary>
        ///     碰撞探测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHitCheck_Click(object sender, EventArgs e)
        {
        }

        private void btnSelAll_Click(object sender, EventArgs e)
        {
            
                // Data rows start at 2, so the two header rows are never touched.
                for (var i = 2; i < grid1.RowsCount; i++)
                {
                    grid1.Selection.SelectRow(i, true);
                }
        }
        /// <summary>
        ///     全不选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelNull_Click(object sender, EventArgs e)
        {
           
                for (var i = 2; i < grid1.RowsCount; i++)
                {
                    {
                        grid1.Selection.SelectRow(i, false);
                    }
                }
        }

        /// <summary>
        ///     点击录入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInput_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     开洞
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPunch_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     是否开启标记设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOpeningTag_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the business logic flag in step with the checkbox the user sees.
            grpTag.Enabled = chkOpeningTag.Checked;
            m_punBusLog.UseOpeningTag = chkOpeningTag.Checked;
        }

        /// <summary>
        ///     关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        ///     窗口关闭收缩窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PunchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ShrinkPunchForm.ExpandForm();
        }

        #region 静态方法部分

        /// <summary>
        ///     将存放ID的字符串转化成int型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int GetStrId(string str)
        {
            // int.Parse throws on empty or non-numeric text and on values outside the int range.
            return int.Parse(str);
        }

        /// <summary>
        ///     获取ID字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetEleStr(string str)
        {
            return str;
        }

        private void DifferentiateColumn(DataTable dt, out string punchColumn, out string hitColumn)
        {
            // Only the part before the first underscore is compared, so "形状" and "形状_1" both
            // match. The first match wins, and null is returned when none matches.
            punchColumn = dt.Columns.Cast<DataColumn>()
                .FirstOrDefault(r => r.ColumnName.Split('_')[0] == "形状")?
                .ColumnName;

            hitColumn = dt.Columns.Cast<DataColumn>()
                .FirstOrDefault(r => r.ColumnName.Split('_')[0] == "碰撞状态")?
                .ColumnName;
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnHitCheck = new System.Windows.Forms.Button();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.btnSelNull = new System.Windows.Forms.Button();
            this.grid1 = new SourceGrid.Grid();
            this.lbOpenInfo = new System.Windows.Forms.ListBox();
            this.chkOpeningTag = new System.Windows.Forms.CheckBox();
            this.grpTag = new System.Windows.Forms.GroupBox();
            this.labTagType = new System.Windows.Forms.Label();
            this.cmbTagType = new AutoSizeComboBox();
            this.btnInput = new System.Windows.Forms.Button();
            this.btnPunch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPunch = new System.Windows.Forms.TabPage();
            this.lbMepCurve = new System.Windows.Forms.Label();
            this.cmbHitBehavior = new System.Windows.Forms.ComboBox();
            this.chkLocated = new System.Windows.Forms.CheckBox();
            this.chkModelCut = new System.Windows.Forms.CheckBox();
            this.chkConsolidate = new System.Windows.Forms.CheckBox();
            this.grpTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "文件路径:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(80, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(560, 21);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(648, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "浏览";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnHitCheck
            // 
            this.btnHitCheck.Location = new System.Drawing.Point(729, 10);
            this.btnHitCheck.Name = "btnHitCheck";
            this.btnHitCheck.Size = new System.Drawing.Size(75, 23);
            this.btnHitCheck.Text = "碰撞探测";
            this.btnHitCheck.Click += new System.EventHandler(this.btnHitCheck_Click);
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point(12, 42);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelAll.Text = "全选";
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // btnSelNull
            // 
            this.btnSelNull.Location = new System.Drawing.Point(93, 42);
            this.btnSelNull.Name = "btnSelNull";
            this.btnSelNull.Size = new System.Drawing.Size(75, 23);
            this.btnSelNull.Text = "全不选";
            this.btnSelNull.Click += new System.EventHandler(this.btnSelNull_Click);
            // 
            // grid1
            // 
            this.grid1.Location = new System.Drawing.Point(12, 71);
            this.grid1.Name = "grid1";
            this.grid1.Size = new System.Drawing.Size(600, 380);
            // 
            // lbOpenInfo
            // 
            this.lbOpenInfo.Location = new System.Drawing.Point(620, 71);
            this.lbOpenInfo.Name = "lbOpenInfo";
            this.lbOpenInfo.Size = new System.Drawing.Size(184, 200);
            // 
            // chkOpeningTag
            // 
            this.chkOpeningTag.AutoSize = true;
            this.chkOpeningTag.Location = new System.Drawing.Point(620, 280);
            this.chkOpeningTag.Name = "chkOpeningTag";
            this.chkOpeningTag.Text = "标记";
            this.chkOpeningTag.CheckedChanged += new System.EventHandler(this.chkOpeningTag_CheckedChanged);
            // 
            // labTagType
            // 
            this.labTagType.AutoSize = true;
            this.labTagType.Location = new System.Drawing.Point(8, 22);
            this.labTagType.Name = "labTagType";
            this.labTagType.Text = "标记类型";
            // 
            // cmbTagType
            // 
            this.cmbTagType.Location = new System.Drawing.Point(8, 40);
            this.cmbTagType.Name = "cmbTagType";
            this.cmbTagType.Size = new System.Drawing.Size(166, 20);
            // 
            // grpTag
            // 
            this.grpTag.Controls.Add(this.labTagType);
            this.grpTag.Controls.Add(this.cmbTagType);
            this.grpTag.Location = new System.Drawing.Point(620, 305);
            this.grpTag.Name = "grpTag";
            this.grpTag.Size = new System.Drawing.Size(184, 72);
            // 
            // btnInput
            // 
            this.btnInput.Location = new System.Drawing.Point(567, 465);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(75, 23);
            this.btnInput.Text = "录入";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // btnPunch
            // 
            this.btnPunch.Location = new System.Drawing.Point(648, 465);
            this.btnPunch.Name = "btnPunch";
            this.btnPunch.Size = new System.Drawing.Size(75, 23);
            this.btnPunch.Text = "开洞";
            this.btnPunch.Click += new System.EventHandler(this.btnPunch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(729, 465);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbMepCurve
            // 
            this.lbMepCurve.AutoSize = true;
            this.lbMepCurve.Location = new System.Drawing.Point(8, 12);
            this.lbMepCurve.Name = "lbMepCurve";
            // 
            // cmbHitBehavior
            // 
            this.cmbHitBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHitBehavior.Items.AddRange(new object[] { "不检查碰撞", "实时碰撞检查", "圆弧标出碰撞" });
            this.cmbHitBehavior.Location = new System.Drawing.Point(8, 36);
            this.cmbHitBehavior.Name = "cmbHitBehavior";
            this.cmbHitBehavior.Size = new System.Drawing.Size(140, 20);
            // 
            // chkLocated
            // 
            this.chkLocated.AutoSize = true;
            this.chkLocated.Location = new System.Drawing.Point(170, 38);
            this.chkLocated.Name = "chkLocated";
            this.chkLocated.Text = "只定位不开洞";
            // 
            // chkModelCut
            // 
            this.chkModelCut.AutoSize = true;
            this.chkModelCut.Checked = true;
            this.chkModelCut.Location = new System.Drawing.Point(300, 38);
            this.chkModelCut.Name = "chkModelCut";
            this.chkModelCut.Text = "实体切割";
            // 
            // chkConsolidate
            // 
            this.chkConsolidate.AutoSize = true;
            this.chkConsolidate.Location = new System.Drawing.Point(400, 38);
            this.chkConsolidate.Name = "chkConsolidate";
            this.chkConsolidate.Text = "合并洞口";
            // 
            // tabPunch
            // 
            this.tabPunch.Controls.Add(this.lbMepCurve);
            this.tabPunch.Controls.Add(this.cmbHitBehavior);
            this.tabPunch.Controls.Add(this.chkLocated);
            this.tabPunch.Controls.Add(this.chkModelCut);
            this.tabPunch.Controls.Add(this.chkConsolidate);
            this.tabPunch.Name = "tabPunch";
            this.tabPunch.Text = "智能开洞";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPunch);
            this.tabControl1.Location = new System.Drawing.Point(12, 495);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(792, 95);
            // 
            // PunchForm
            // 
            this.ClientSize = new System.Drawing.Size(816, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnHitCheck);
            this.Controls.Add(this.btnSelAll);
            this.Controls.Add(this.btnSelNull);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.lbOpenInfo);
            this.Controls.Add(this.chkOpeningTag);
            this.Controls.Add(this.grpTag);
            this.Controls.Add(this.btnInput);
            this.Controls.Add(this.btnPunch);
            this.Controls.Add(this.btnClose);
            this.Name = "PunchForm";
            this.Load += new System.EventHandler(this.PunchForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PunchForm_FormClosed);
            this.grpTag.ResumeLayout(false);
            this.grpTag.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnSelAll;
        private System.Windows.Forms.Button btnSelNull;
        private SourceGrid.Grid grid1;
        private System.Windows.Forms.Button btnInput;
        private System.Windows.Forms.Button btnPunch;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox chkOpeningTag;
        private System.Windows.Forms.Button btnHitCheck;
        private System.Windows.Forms.Label labTagType;
        private AutoSizeComboBox cmbTagType;
        private System.Windows.Forms.GroupBox grpTag;
        private System.Windows.Forms.ListBox lbOpenInfo;
        public System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPunch;
        private System.Windows.Forms.Label lbMepCurve;
        private System.Windows.Forms.ComboBox cmbHitBehavior;
        private System.Windows.Forms.CheckBox chkLocated;
        private System.Windows.Forms.CheckBox chkModelCut;
        private System.Windows.Forms.CheckBox chkConsolidate;
    }
}
