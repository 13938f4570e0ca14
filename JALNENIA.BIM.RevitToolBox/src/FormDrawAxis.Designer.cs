using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AxLzAutoDxfLib;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    //轴网1 画直线轴网：界面、间距表与轴网数据
    public partial class FormDrawAxis
    {
        //间距表的两列：个数与间距(mm)
        private const string CountColumn = "个数";
        private const string SpacingColumn = "间距";

        /// <summary>
        /// 把表设为当前一侧的表：第一次用时绑定空的间距表，并放到最前
        /// </summary>
        private void SetDataGridViewCoBox(LzDataGridView dataGridView, VisibleDatagridView visible)
        {
            if (dataGridView.DataSource == null)
            {
                dataGridView.DataSource = NewSpacingTable();
            }
            this.CurrentVisible = visible;
            dataGridView.BringToFront();
        }

        private static DataTable NewSpacingTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(CountColumn, typeof(string));
            table.Columns.Add(SpacingColumn, typeof(string));
            return table;
        }

        /// <summary>
        /// 当前单元格移到该行的间距列
        /// </summary>
        private void SetCurrentRowsValue(LzDataGridView dataGridView, int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < dataGridView.Rows.Count)
            {
                dataGridView.CurrentCell = dataGridView.Rows[rowIndex].Cells[1];
            }
        }

        /// <summary>
        /// 常用数据的一项转为间距数值，不是数时为0
        /// </summary>
        private float Transform(string commonData)
        {
            float value;
            return float.TryParse(commonData.Trim(), out value) ? value : 0f;
        }

        /// <summary>
        /// 输入变化后：重算总尺寸，刷新预览
        /// </summary>
        private void tbDisChange()
        {
            AxisLineData data = this.GetAxisData();
            this.lbWidthValue.Text = data.UpDownLen.ToString();
            this.lbHeightValue.Text = data.LeftRightLen.ToString();
            this.ReNewViewData();
            this.BrushLzView();
        }

        /// <summary>
        /// 预览数据：由四个表重建轴网数据，按预览控件的大小求比例与角度
        /// </summary>
        private void ReNewViewData()
        {
            this.viewAxisLineData = this.GetAxisData();
            float width = Math.Max(1f, (float)this.viewAxisLineData.UpDownLen);
            float height = Math.Max(1f, (float)this.viewAxisLineData.LeftRightLen);
            this.radioUpDown = this.axLzDrawControl.Width * middleGene / viewGene / width;
            this.radioLeftRight = this.axLzDrawControl.Height * middleGene / viewGene / height;
            this.angelSin = (float)Math.Sin(this.viewAxisLineData.angle);
            this.angelCos = (float)Math.Cos(this.viewAxisLineData.angle);
        }

        /// <summary>
        /// 在预览控件中画出轴线与轴号
        /// </summary>
        private void BrushLzView()
        {
            AxisLineData data = this.viewAxisLineData;
            if (data.updownData == null)
            {
                return;
            }
            float ratio = Math.Min(this.radioUpDown, this.radioLeftRight);
            float outside = (float)(data.LeftRightLen * sideGene) * ratio;
            this.axLzDrawControl.ClearView();
            for (int i = 0; i < data.updownData.Count; i++)
            {
                float x = data.updownData[i] * ratio;
                float len = (float)data.LeftRightLen * ratio * axisGene;
                this.axLzDrawControl.LzAxisLineEx(x + outside * angelCos, outside * angelSin, x + len * angelCos, len * angelSin,
                    data.updownDataAxisNum[i].axisLable, 0, 1, 1);
            }
            for (int i = 0; i < data.leftrightData.Count; i++)
            {
                float y = data.leftrightData[i] * ratio;
                float len = (float)data.UpDownLen * ratio * axisGene;
                this.axLzDrawControl.LzAxisLineEx(y * angelCos + outside, y * angelSin, y * angelCos + len, y * angelSin,
                    data.leftrightAxisNum[i].axisLable, 0, 1, 1);
            }
            this.axLzDrawControl.ZoomAll();
        }

        /// <summary>
        /// 轴网数据填入四个间距表（每个间距一行）与角度、起始编号
        /// </summary>
        private void DataGirdViewToView(AxisLineData axisLineData)
        {
            FillSpacingTable(this.dataGridViewUp, axisLineData.upAxisLineData);
            FillSpacingTable(this.dataGridViewDown, axisLineData.downAxisLineData);
            FillSpacingTable(this.dataGridViewLeft, axisLineData.leftAxisLineData);
            FillSpacingTable(this.dataGridViewRight, axisLineData.rightAxisLineData);
            this.tbInsertAngel.Text = axisLineData.insertAngel.ToString();
            this.tbAngel.Text = Math.Round(axisLineData.angle * 180 / Math.PI, 4).ToString();
            this.tbRowMark.Text = axisLineData.startRowNum;
            this.tbCloumnMark.Text = axisLineData.startColumnNum;
        }

        private static void FillSpacingTable(LzDataGridView dataGridView, List<float> spacings)
        {
            DataTable table = NewSpacingTable();
            foreach (float spacing in spacings ?? new List<float>())
            {
                table.Rows.Add("1", spacing.ToString());
            }
            dataGridView.DataSource = table;
        }

        /// <summary>
        /// 默认轴网：上下各三跨6000，左右各两跨6000，A轴与1轴起始，正交
        /// </summary>
        public static AxisLineData DefaultAxisLine()
        {
            AxisLineData data = new AxisLineData();
            data.upAxisLineData = new List<float> { 6000f, 6000f, 6000f };
            data.downAxisLineData = new List<float> { 6000f, 6000f, 6000f };
            data.leftAxisLineData = new List<float> { 6000f, 6000f };
            data.rightAxisLineData = new List<float> { 6000f, 6000f };
            data.angle = (float)(defaultAngel * Math.PI / 180);
            data.insertAngel = 0f;
            data.startRowNum = "A";
            data.startColumnNum = "1";
            return data;
        }

        /// <summary>
        /// 起始编号：编号框中逗号分开的编号，空时用打开时给的起始编号
        /// </summary>
        private void SetRvtGridsSelfData()
        {
            this.rowLable = SplitLables(this.tbRowMark.Text, defaultStartRow);
            this.cloumnLable = SplitLables(this.tbCloumnMark.Text, defaultStartCloumn);
        }

        private static List<string> SplitLables(string text, string defaultLable)
        {
            List<string> lables = text.Split(',').Select(s => s.Trim()).ToList();
            if (lables[0].Length == 0)
            {
                lables[0] = string.IsNullOrEmpty(defaultLable) ? "1" : defaultLable;
            }
            return lables;
        }

        /// <summary>
        /// 由四个间距表生成轴网数据（长度为mm，角度为弧度）：上下两侧的间距定出竖向轴线，左右两侧的定出横向轴线
        /// </summary>
        private AxisLineData GetAxisData()
        {
            if (this.rowLable == null || this.cloumnLable == null)
            {
                SetRvtGridsSelfData();
            }
            AxisLineData data = new AxisLineData();
            data.upAxisLineData = ReadSpacings(this.dataGridViewUp);
            data.downAxisLineData = ReadSpacings(this.dataGridViewDown);
            data.leftAxisLineData = ReadSpacings(this.dataGridViewLeft);
            data.rightAxisLineData = ReadSpacings(this.dataGridViewRight);
            data.UpDownLen = Math.Max(data.upAxisLineData.Sum(), data.downAxisLineData.Sum());
            data.LeftRightLen = Math.Max(data.leftAxisLineData.Sum(), data.rightAxisLineData.Sum());
            float angle, insertAngle;
            data.angle = (float)((float.TryParse(this.tbAngel.Text, out angle) && angle > 0 ? angle : defaultAngel) * Math.PI / 180);
            data.insertAngel = float.TryParse(this.tbInsertAngel.Text, out insertAngle) ? insertAngle : 0f;
            data.startRowNum = this.rowLable[0];
            data.startColumnNum = this.cloumnLable[0];
            data.UpStrBuilder = UpCommonData;
            data.DownStrBuilder = DownCommonData;
            data.LeftStrBuilder = LeftCommonData;
            data.RightStrBuilder = RightCommonData;
            data.updownData = Positions(data.upAxisLineData, data.downAxisLineData);
            data.leftrightData = Positions(data.leftAxisLineData, data.rightAxisLineData);
            data.updownDataAxisNum = Lables(data.updownData, data.upAxisLineData, data.downAxisLineData, this.cloumnLable);
            data.leftrightAxisNum = Lables(data.leftrightData, data.leftAxisLineData, data.rightAxisLineData, this.rowLable);
            return data;
        }

        /// <summary>
        /// 表中的间距，按个数重复；空行与分隔行"---------"不计
        /// </summary>
        private static List<float> ReadSpacings(DataGridView dataGridView)
        {
            List<float> spacings = new List<float>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                float spacing;
                int count;
                if (!float.TryParse(Convert.ToString(row.Cells[1].Value), out spacing) || spacing <= 0)
                {
                    continue;
                }
                if (!int.TryParse(Convert.ToString(row.Cells[0].Value), out count))
                {
                    count = 1;
                }
                for (int i = 0; i < count; i++)
                {
                    spacings.Add(spacing);
                }
            }
            return spacings;
        }

        /// <summary>
        /// 两侧间距累加出的轴线位置（含0），合并去重后排序
        /// </summary>
        private static List<float> Positions(List<float> sideA, List<float> sideB)
        {
            return Accumulate(sideA).Union(Accumulate(sideB)).Distinct().OrderBy(p => p).ToList();
        }

        private static List<float> Accumulate(List<float> spacings)
        {
            List<float> positions = new List<float>();
            if (spacings.Count == 0)
            {
                return positions;
            }
            float position = 0f;
            positions.Add(position);
            foreach (float spacing in spacings)
            {
                position += spacing;
                positions.Add(position);
            }
            return positions;
        }

        /// <summary>
        /// 轴号：编号框中给出的依次用，其余取前一个的下一个编号；只在一侧的轴线记下是哪一侧
        /// </summary>
        private static List<LZLineAxis> Lables(List<float> positions, List<float> sideA, List<float> sideB, List<string> lables)
        {
            List<float> onA = Accumulate(sideA), onB = Accumulate(sideB);
            List<LZLineAxis> axes = new List<LZLineAxis>();
            string lable = null;
            for (int i = 0; i < positions.Count; i++)
            {
                lable = i < lables.Count && lables[i].Length > 0 ? lables[i] : ReSortLable.NextLable(lable);
                LZLineAxis axis = new LZLineAxis();
                axis.axisLable = lable;
                axis.axisLength = positions[i];
                bool a = onA.Contains(positions[i]), b = onB.Contains(positions[i]);
                axis.ControlAxisType = a && b ? ControlAxisType.standardType : a ? ControlAxisType.upleftType : ControlAxisType.downrightType;
                axes.Add(axis);
            }
            return axes;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radUp = new System.Windows.Forms.RadioButton();
            this.radDown = new System.Windows.Forms.RadioButton();
            this.radLeft = new System.Windows.Forms.RadioButton();
            this.radRight = new System.Windows.Forms.RadioButton();
            this.lbGridType = new System.Windows.Forms.Label();
            this.autoCmbGridType = new AutoSizeComboBox();
            this.lbStartAxis = new System.Windows.Forms.Label();
            this.lbRow = new System.Windows.Forms.Label();
            this.tbRowMark = new System.Windows.Forms.TextBox();
            this.lbLine = new System.Windows.Forms.Label();
            this.tbCloumnMark = new System.Windows.Forms.TextBox();
            this.lbAngel = new System.Windows.Forms.Label();
            this.tbAngel = new System.Windows.Forms.TextBox();
            this.lbInsertAngel = new System.Windows.Forms.Label();
            this.tbInsertAngel = new System.Windows.Forms.TextBox();
            this.lbKeyEnter = new System.Windows.Forms.Label();
            this.tbDistance = new System.Windows.Forms.TextBox();
            this.listCommonData = new System.Windows.Forms.ListBox();
            this.dataGridViewUp = new LzDataGridView();
            this.dataGridViewDown = new LzDataGridView();
            this.dataGridViewLeft = new LzDataGridView();
            this.dataGridViewRight = new LzDataGridView();
            this.lbAllSize = new System.Windows.Forms.Label();
            this.lbWidthValue = new System.Windows.Forms.Label();
            this.lbHeight = new System.Windows.Forms.Label();
            this.lbHeightValue = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnResume = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelOCX = new System.Windows.Forms.Panel();
            this.axLzDrawControl = new AxLzAutoDxf();
            this.grbAll.SuspendLayout();
            this.panelOCX.SuspendLayout();
            this.SuspendLayout();
            //
            // grbAll
            //
            this.grbAll.Location = new System.Drawing.Point(8, 8);
            this.grbAll.Size = new System.Drawing.Size(300, 520);
            this.grbAll.Text = "直线轴网";
            this.grbAll.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.panel1, this.lbGridType, this.autoCmbGridType, this.lbStartAxis, this.lbRow, this.tbRowMark,
                this.lbLine, this.tbCloumnMark, this.lbAngel, this.tbAngel, this.lbInsertAngel, this.tbInsertAngel,
                this.lbKeyEnter, this.tbDistance, this.listCommonData, this.dataGridViewUp, this.dataGridViewDown,
                this.dataGridViewLeft, this.dataGridViewRight, this.lbAllSize, this.lbWidthValue, this.lbHeight,
                this.lbHeightValue, this.btnDel, this.btnResume });
            //
            // panel1: 上、下、左、右四侧
            //
            this.panel1.Location = new System.Drawing.Point(8, 18);
            this.panel1.Size = new System.Drawing.Size(284, 24);
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.radUp, this.radDown, this.radLeft, this.radRight });
            this.radUp.Location = new System.Drawing.Point(0, 2);
            this.radUp.Size = new System.Drawing.Size(60, 20);
            this.radUp.Text = "上开间";
            this.radUp.Checked = true;
            this.radUp.Click += new System.EventHandler(this.radUp_Click);
            this.radDown.Location = new System.Drawing.Point(70, 2);
            this.radDown.Size = new System.Drawing.Size(60, 20);
            this.radDown.Text = "下开间";
            this.radDown.Click += new System.EventHandler(this.radDown_Click);
            this.radLeft.Location = new System.Drawing.Point(140, 2);
            this.radLeft.Size = new System.Drawing.Size(60, 20);
            this.radLeft.Text = "左进深";
            this.radLeft.Click += new System.EventHandler(this.radLeft_Click);
            this.radRight.Location = new System.Drawing.Point(210, 2);
            this.radRight.Size = new System.Drawing.Size(60, 20);
            this.radRight.Text = "右进深";
            this.radRight.Click += new System.EventHandler(this.radRight_Click);
            //
            // 轴网类型、起始编号、角度、键入
            //
            this.lbGridType.Location = new System.Drawing.Point(8, 50);
            this.lbGridType.Size = new System.Drawing.Size(70, 20);
            this.lbGridType.Text = "轴网类型";
            this.autoCmbGridType.Location = new System.Drawing.Point(80, 48);
            this.autoCmbGridType.Size = new System.Drawing.Size(210, 20);
            this.autoCmbGridType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbStartAxis.Location = new System.Drawing.Point(8, 76);
            this.lbStartAxis.Size = new System.Drawing.Size(70, 20);
            this.lbStartAxis.Text = "起始轴号";
            this.lbRow.Location = new System.Drawing.Point(80, 76);
            this.lbRow.Size = new System.Drawing.Size(30, 20);
            this.lbRow.Text = "横";
            this.tbRowMark.Location = new System.Drawing.Point(110, 74);
            this.tbRowMark.Size = new System.Drawing.Size(60, 20);
            this.tbRowMark.Text = defaultStartRow;
            this.tbRowMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbRowMark_KeyUp);
            this.tbRowMark.Leave += new System.EventHandler(this.tbRowMark_Leave);
            this.lbLine.Location = new System.Drawing.Point(180, 76);
            this.lbLine.Size = new System.Drawing.Size(30, 20);
            this.lbLine.Text = "竖";
            this.tbCloumnMark.Location = new System.Drawing.Point(210, 74);
            this.tbCloumnMark.Size = new System.Drawing.Size(60, 20);
            this.tbCloumnMark.Text = defaultStartCloumn;
            this.tbCloumnMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCloumnMark_KeyUp);
            this.tbCloumnMark.Leave += new System.EventHandler(this.tbCloumnMark_Leave);
            this.lbAngel.Location = new System.Drawing.Point(8, 102);
            this.lbAngel.Size = new System.Drawing.Size(70, 20);
            this.lbAngel.Text = "夹角";
            this.tbAngel.Location = new System.Drawing.Point(80, 100);
            this.tbAngel.Size = new System.Drawing.Size(60, 20);
            this.tbAngel.Name = "tbAngel";
            this.tbAngel.Text = "90";
            this.tbAngel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbAngel_KeyPress);
            this.tbAngel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbAngel_KeyUp);
            this.tbAngel.Leave += new System.EventHandler(this.tbAngel_Leave);
            this.lbInsertAngel.Location = new System.Drawing.Point(150, 102);
            this.lbInsertAngel.Size = new System.Drawing.Size(60, 20);
            this.lbInsertAngel.Text = "转角";
            this.tbInsertAngel.Location = new System.Drawing.Point(210, 100);
            this.tbInsertAngel.Size = new System.Drawing.Size(60, 20);
            this.tbInsertAngel.Name = "tbInsertAngel";
            this.tbInsertAngel.Text = "0";
            this.tbInsertAngel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbInsertAngel_KeyPress);
            this.tbInsertAngel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbInsertAngel_KeyUp);
            this.tbInsertAngel.Leave += new System.EventHandler(this.tbInsertAngel_Leave);
            this.lbKeyEnter.Location = new System.Drawing.Point(8, 128);
            this.lbKeyEnter.Size = new System.Drawing.Size(70, 20);
            this.lbKeyEnter.Text = "键入";
            this.tbDistance.Location = new System.Drawing.Point(80, 126);
            this.tbDistance.Size = new System.Drawing.Size(190, 20);
            this.tbDistance.Text = "0";
            this.tbDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDistance_KeyPress);
            this.tbDistance.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbDistance_KeyUp);
            this.tbDistance.Leave += new System.EventHandler(this.tbDistance_Leave);
            //
            // listCommonData: 常用数据
            //
            this.listCommonData.Location = new System.Drawing.Point(8, 154);
            this.listCommonData.Size = new System.Drawing.Size(100, 250);
            this.listCommonData.Items.AddRange(new object[] { "上侧轴网常用数据", "下侧轴网常用数据", "左侧轴网常用数据", "右侧轴网常用数据" });
            this.listCommonData.Click += new System.EventHandler(this.listCommonData_Click);
            //
            // 四侧间距表：叠放在同一处，当前一侧在最前
            //
            foreach (LzDataGridView dataGridView in new[] { this.dataGridViewUp, this.dataGridViewDown, this.dataGridViewLeft, this.dataGridViewRight })
            {
                dataGridView.Location = new System.Drawing.Point(114, 154);
                dataGridView.Size = new System.Drawing.Size(176, 250);
                dataGridView.AllowUserToAddRows = true;
                dataGridView.RowHeadersVisible = false;
                dataGridView.DataSource = NewSpacingTable();
            }
            this.dataGridViewUp.Name = "dataGridViewUp";
            this.dataGridViewDown.Name = "dataGridViewDown";
            this.dataGridViewLeft.Name = "dataGridViewLeft";
            this.dataGridViewRight.Name = "dataGridViewRight";
            this.dataGridViewUp.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewUp_CellEndEdit);
            this.dataGridViewUp.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewUp_DataError);
            this.dataGridViewDown.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDown_CellEndEdit);
            this.dataGridViewDown.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewDown_DataError);
            this.dataGridViewDown.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewDown_RowsRemoved);
            this.dataGridViewLeft.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLeft_CellEndEdit);
            this.dataGridViewLeft.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewLeft_DataError);
            this.dataGridViewRight.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRight_CellEndEdit);
            this.dataGridViewRight.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewRight_DataError);
            //
            // 总尺寸
            //
            this.lbAllSize.Location = new System.Drawing.Point(8, 412);
            this.lbAllSize.Size = new System.Drawing.Size(60, 20);
            this.lbAllSize.Text = "总开间";
            this.lbWidthValue.Location = new System.Drawing.Point(70, 412);
            this.lbWidthValue.Size = new System.Drawing.Size(80, 20);
            this.lbWidthValue.Text = "0";
            this.lbHeight.Location = new System.Drawing.Point(150, 412);
            this.lbHeight.Size = new System.Drawing.Size(60, 20);
            this.lbHeight.Text = "总进深";
            this.lbHeightValue.Location = new System.Drawing.Point(210, 412);
            this.lbHeightValue.Size = new System.Drawing.Size(80, 20);
            this.lbHeightValue.Text = "0";
            this.btnDel.Location = new System.Drawing.Point(8, 440);
            this.btnDel.Size = new System.Drawing.Size(80, 26);
            this.btnDel.Text = "删除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.btnResume.Location = new System.Drawing.Point(100, 440);
            this.btnResume.Size = new System.Drawing.Size(80, 26);
            this.btnResume.Text = "恢复默认";
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            //
            // btnOK / btnCancel
            //
            this.btnOK.Location = new System.Drawing.Point(140, 540);
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.Text = "确定";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(228, 540);
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            //
            // panelOCX: 预览
            //
            this.panelOCX.Location = new System.Drawing.Point(316, 14);
            this.panelOCX.Size = new System.Drawing.Size(480, 552);
            this.axLzDrawControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axLzDrawControl.Name = "axLzDrawControl";
            this.panelOCX.Controls.Add(this.axLzDrawControl);
            // 预览只在控件连上之后随大小重画
            this.axLzDrawControl.SizeChanged += new System.EventHandler(this.axLzDrawControl_SizeChanged);
            //
            // FormDrawAxis
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(804, 574);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.grbAll, this.btnOK, this.btnCancel, this.panelOCX });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "直线轴网";
            this.Load += new System.EventHandler(this.FormDrawAxis_Load);
            this.grbAll.ResumeLayout(false);
            this.panelOCX.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
