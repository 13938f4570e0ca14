using System;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using AxLzAutoDxfLib;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    //ToolBox 画弧线轴网：界面、轴网类型列表与输入处理
    public partial class FormDrawArcAxis
    {
        /// <summary>
        /// 调用者的事务：绘制时在其中建立轴网
        /// </summary>
        public Transaction TransToControl
        {
            get { return m_transToControl; }
            set { m_transToControl = value; }
        }

        /// <summary>
        /// 上次绘制的输入
        /// </summary>
        public LastAxisArcData LastArcData
        {
            get { return lastArcData; }
            set { lastArcData = value; }
        }

        /// <summary>
        /// 列出文档中的轴网类型，按名称排序，默认选第一个
        /// </summary>
        private void SetCmbGridTypes()
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            foreach (GridType gridType in new FilteredElementCollector(doc).OfClass(typeof(GridType)).Cast<GridType>().OrderBy(t => t.Name, StringComparer.Ordinal))
            {
                autoCmbGridType.Items.Add(new LZGridType(gridType));
            }
            if (autoCmbGridType.Items.Count > 0)
            {
                autoCmbGridType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 常用数据：选中的一项填入输入框
        /// </summary>
        private void listCommanData_Click(object sender, EventArgs e)
        {
            if (listCommanData.SelectedIndex > -1)
            {
                tbInPut.Text = listCommanData.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// 输入的文本按当前选择记为圆心角或进深数据
        /// </summary>
        private void tbInPut_TextChanged(object sender, EventArgs e)
        {
            if (radCircleAngle.Checked)
            {
                angelCommandData = new StringBuilder(tbInPut.Text);
                tbCircle.Text = tbInPut.Text;
            }
            else
            {
                directCommandData = new StringBuilder(tbInPut.Text);
                tbDirectlength.Text = tbInPut.Text;
            }
        }

        /// <summary>
        /// 清空输入与三个数据表
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            tbInPut.Text = "";
            angelCommandData.Clear();
            directCommandData.Clear();
            lzDgvAngel.Rows.Clear();
            lzDgvAngelSister.Rows.Clear();
            lzDgvDirecte.Rows.Clear();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grbALL = new System.Windows.Forms.GroupBox();
            this.lbTypeGrid = new System.Windows.Forms.Label();
            this.autoCmbGridType = new AutoSizeComboBox();
            this.lbRadius = new System.Windows.Forms.Label();
            this.tbRadius = new System.Windows.Forms.TextBox();
            this.lbStartAngel = new System.Windows.Forms.Label();
            this.tbStartAngel = new System.Windows.Forms.TextBox();
            this.pnlDirection = new System.Windows.Forms.Panel();
            this.radClockwise = new System.Windows.Forms.RadioButton();
            this.radCounterClockwise = new System.Windows.Forms.RadioButton();
            this.pnlData = new System.Windows.Forms.Panel();
            this.radCircleAngle = new System.Windows.Forms.RadioButton();
            this.radDirectLength = new System.Windows.Forms.RadioButton();
            this.lbCircle = new System.Windows.Forms.Label();
            this.tbCircle = new System.Windows.Forms.TextBox();
            this.lbStartLable = new System.Windows.Forms.Label();
            this.tbDirectlength = new System.Windows.Forms.TextBox();
            this.lbInPut = new System.Windows.Forms.Label();
            this.tbInPut = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.listCommanData = new System.Windows.Forms.ListBox();
            this.lzDgvAngel = new LzDataGridView();
            this.lzDgvAngelSister = new LzDataGridView();
            this.lzDgvDirecte = new LzDataGridView();
            this.lbAllSizeShow = new System.Windows.Forms.Label();
            this.lbAngelShowData = new System.Windows.Forms.Label();
            this.lbDirectshowLable = new System.Windows.Forms.Label();
            this.lbDirectShowData = new System.Windows.Forms.Label();
            this.btnShareAxis = new System.Windows.Forms.Button();
            this.btnRenewLast = new System.Windows.Forms.Button();
            this.panelOCX = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.axLzArcAxisContronl = new AxLzAutoDxf();
            this.grbALL.SuspendLayout();
            this.SuspendLayout();
            this.grbALL.Name = "grbALL";
            this.grbALL.Location = new System.Drawing.Point(8, 8);
            this.grbALL.Size = new System.Drawing.Size(330, 560);
            this.grbALL.Text = "圆弧轴网";
            this.Controls.Add(this.grbALL);
            this.lbTypeGrid.Name = "lbTypeGrid";
            this.lbTypeGrid.Location = new System.Drawing.Point(10, 24);
            this.lbTypeGrid.Size = new System.Drawing.Size(70, 20);
            this.lbTypeGrid.Text = "轴网类型";
            this.grbALL.Controls.Add(this.lbTypeGrid);
            this.autoCmbGridType.Name = "autoCmbGridType";
            this.autoCmbGridType.Location = new System.Drawing.Point(90, 20);
            this.autoCmbGridType.Size = new System.Drawing.Size(230, 23);
            this.grbALL.Controls.Add(this.autoCmbGridType);
            this.lbRadius.Name = "lbRadius";
            this.lbRadius.Location = new System.Drawing.Point(10, 56);
            this.lbRadius.Size = new System.Drawing.Size(70, 20);
            this.lbRadius.Text = "内圆半径";
            this.grbALL.Controls.Add(this.lbRadius);
            this.tbRadius.Name = "tbRadius";
            this.tbRadius.Location = new System.Drawing.Point(90, 52);
            this.tbRadius.Size = new System.Drawing.Size(100, 23);
            this.tbRadius.Text = "3300";
            this.grbALL.Controls.Add(this.tbRadius);
            this.lbStartAngel.Name = "lbStartAngel";
            this.lbStartAngel.Location = new System.Drawing.Point(10, 88);
            this.lbStartAngel.Size = new System.Drawing.Size(70, 20);
            this.lbStartAngel.Text = "起始角度";
            this.grbALL.Controls.Add(this.lbStartAngel);
            this.tbStartAngel.Name = "tbStartAngel";
            this.tbStartAngel.Location = new System.Drawing.Point(90, 84);
            this.tbStartAngel.Size = new System.Drawing.Size(100, 23);
            this.tbStartAngel.Text = "0";
            this.grbALL.Controls.Add(this.tbStartAngel);
            this.pnlDirection.Name = "pnlDirection";
            this.pnlDirection.Location = new System.Drawing.Point(10, 114);
            this.pnlDirection.Size = new System.Drawing.Size(310, 30);
            this.grbALL.Controls.Add(this.pnlDirection);
            this.radClockwise.Name = "radClockwise";
            this.radClockwise.Location = new System.Drawing.Point(0, 4);
            this.radClockwise.Size = new System.Drawing.Size(100, 22);
            this.radClockwise.Text = "顺时针";
            this.pnlDirection.Controls.Add(this.radClockwise);
            this.radCounterClockwise.Name = "radCounterClockwise";
            this.radCounterClockwise.Location = new System.Drawing.Point(110, 4);
            this.radCounterClockwise.Size = new System.Drawing.Size(100, 22);
            this.radCounterClockwise.Text = "逆时针";
            this.pnlDirection.Controls.Add(this.radCounterClockwise);
            this.pnlData.Name = "pnlData";
            this.pnlData.Location = new System.Drawing.Point(10, 146);
            this.pnlData.Size = new System.Drawing.Size(310, 30);
            this.grbALL.Controls.Add(this.pnlData);
            this.radCircleAngle.Name = "radCircleAngle";
            this.radCircleAngle.Location = new System.Drawing.Point(0, 4);
            this.radCircleAngle.Size = new System.Drawing.Size(100, 22);
            this.radCircleAngle.Text = "圆心角";
            this.pnlData.Controls.Add(this.radCircleAngle);
            this.radDirectLength.Name = "radDirectLength";
            this.radDirectLength.Location = new System.Drawing.Point(110, 4);
            this.radDirectLength.Size = new System.Drawing.Size(100, 22);
            this.radDirectLength.Text = "进深";
            this.pnlData.Controls.Add(this.radDirectLength);
            this.lbCircle.Name = "lbCircle";
            this.lbCircle.Location = new System.Drawing.Point(10, 184);
            this.lbCircle.Size = new System.Drawing.Size(70, 20);
            this.lbCircle.Text = "圆心角";
            this.grbALL.Controls.Add(this.lbCircle);
            this.tbCircle.Name = "tbCircle";
            this.tbCircle.Location = new System.Drawing.Point(90, 180);
            this.tbCircle.Size = new System.Drawing.Size(100, 23);
            this.grbALL.Controls.Add(this.tbCircle);
            this.lbStartLable.Name = "lbStartLable";
            this.lbStartLable.Location = new System.Drawing.Point(10, 214);
            this.lbStartLable.Size = new System.Drawing.Size(70, 20);
            this.lbStartLable.Text = "进深";
            this.grbALL.Controls.Add(this.lbStartLable);
            this.tbDirectlength.Name = "tbDirectlength";
            this.tbDirectlength.Location = new System.Drawing.Point(90, 210);
            this.tbDirectlength.Size = new System.Drawing.Size(100, 23);
            this.grbALL.Controls.Add(this.tbDirectlength);
            this.lbInPut.Name = "lbInPut";
            this.lbInPut.Location = new System.Drawing.Point(10, 244);
            this.lbInPut.Size = new System.Drawing.Size(70, 20);
            this.lbInPut.Text = "输入";
            this.grbALL.Controls.Add(this.lbInPut);
            this.tbInPut.Name = "tbInPut";
            this.tbInPut.Location = new System.Drawing.Point(90, 240);
            this.tbInPut.Size = new System.Drawing.Size(160, 23);
            this.grbALL.Controls.Add(this.tbInPut);
            this.btnClear.Name = "btnClear";
            this.btnClear.Location = new System.Drawing.Point(256, 239);
            this.btnClear.Size = new System.Drawing.Size(64, 25);
            this.btnClear.Text = "清空";
            this.grbALL.Controls.Add(this.btnClear);
            this.listCommanData.Name = "listCommanData";
            this.listCommanData.Location = new System.Drawing.Point(10, 270);
            this.listCommanData.Size = new System.Drawing.Size(310, 80);
            this.grbALL.Controls.Add(this.listCommanData);
            this.lzDgvAngel.Name = "lzDgvAngel";
            this.lzDgvAngel.Location = new System.Drawing.Point(10, 356);
            this.lzDgvAngel.Size = new System.Drawing.Size(100, 140);
            this.lzDgvAngel.AllowUserToAddRows = true;
            this.lzDgvAngel.ColumnCount = 1;
            this.lzDgvAngel.RowHeadersVisible = false;
            this.grbALL.Controls.Add(this.lzDgvAngel);
            this.lzDgvAngelSister.Name = "lzDgvAngelSister";
            this.lzDgvAngelSister.Location = new System.Drawing.Point(115, 356);
            this.lzDgvAngelSister.Size = new System.Drawing.Size(100, 140);
            this.lzDgvAngelSister.AllowUserToAddRows = true;
            this.lzDgvAngelSister.ColumnCount = 1;
            this.lzDgvAngelSister.RowHeadersVisible = false;
            this.grbALL.Controls.Add(this.lzDgvAngelSister);
            this.lzDgvDirecte.Name = "lzDgvDirecte";
            this.lzDgvDirecte.Location = new System.Drawing.Point(220, 356);
            this.lzDgvDirecte.Size = new System.Drawing.Size(100, 140);
            this.lzDgvDirecte.AllowUserToAddRows = true;
            this.lzDgvDirecte.ColumnCount = 1;
            this.lzDgvDirecte.RowHeadersVisible = false;
            this.grbALL.Controls.Add(this.lzDgvDirecte);
            this.lbAllSizeShow.Name = "lbAllSizeShow";
            this.lbAllSizeShow.Location = new System.Drawing.Point(10, 504);
            this.lbAllSizeShow.Size = new System.Drawing.Size(70, 20);
            this.lbAllSizeShow.Text = "总圆心角";
            this.grbALL.Controls.Add(this.lbAllSizeShow);
            this.lbAngelShowData.Name = "lbAngelShowData";
            this.lbAngelShowData.Location = new System.Drawing.Point(90, 504);
            this.lbAngelShowData.Size = new System.Drawing.Size(70, 20);
            this.lbAngelShowData.Text = "0";
            this.grbALL.Controls.Add(this.lbAngelShowData);
            this.lbDirectshowLable.Name = "lbDirectshowLable";
            this.lbDirectshowLable.Location = new System.Drawing.Point(170, 504);
            this.lbDirectshowLable.Size = new System.Drawing.Size(70, 20);
            this.lbDirectshowLable.Text = "总进深";
            this.grbALL.Controls.Add(this.lbDirectshowLable);
            this.lbDirectShowData.Name = "lbDirectShowData";
            this.lbDirectShowData.Location = new System.Drawing.Point(250, 504);
            this.lbDirectShowData.Size = new System.Drawing.Size(70, 20);
            this.lbDirectShowData.Text = "0";
            this.grbALL.Controls.Add(this.lbDirectShowData);
            this.btnShareAxis.Name = "btnShareAxis";
            this.btnShareAxis.Location = new System.Drawing.Point(10, 528);
            this.btnShareAxis.Size = new System.Drawing.Size(100, 25);
            this.btnShareAxis.Text = "共用轴网";
            this.grbALL.Controls.Add(this.btnShareAxis);
            this.btnRenewLast.Name = "btnRenewLast";
            this.btnRenewLast.Location = new System.Drawing.Point(115, 528);
            this.btnRenewLast.Size = new System.Drawing.Size(100, 25);
            this.btnRenewLast.Text = "恢复上次";
            this.grbALL.Controls.Add(this.btnRenewLast);
            this.panelOCX.Name = "panelOCX";
            this.panelOCX.Location = new System.Drawing.Point(346, 14);
            this.panelOCX.Size = new System.Drawing.Size(480, 554);
            this.Controls.Add(this.panelOCX);
            this.btnOK.Name = "btnOK";
            this.btnOK.Location = new System.Drawing.Point(650, 578);
            this.btnOK.Size = new System.Drawing.Size(80, 27);
            this.btnOK.Text = "确定";
            this.Controls.Add(this.btnOK);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(740, 578);
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.Text = "取消";
            this.Controls.Add(this.btnCancel);
            this.axLzArcAxisContronl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axLzArcAxisContronl.Name = "axLzArcAxisContronl";
            this.panelOCX.Controls.Add(this.axLzArcAxisContronl);
            this.radClockwise.Checked = true;
            this.radCircleAngle.Checked = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(836, 614);
            this.Name = "FormDrawArcAxis";
            this.Text = "绘制圆弧轴网";
            this.grbALL.ResumeLayout(false);
            this.grbALL.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
