using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox.UnitConvert
{
    /// <summary>
    /// 圆弧轴网角度设置：显示所选圆弧轴网的圆心角，可从配置表（LZ_ConfigRevit_ArcGridAngleindex）的常用角度中选取或输入，
    /// 确定后保持圆心、半径和起始角不变，按新角度设置轴网的终点
    /// </summary>
    public class GridArcAngleForm : RevitToolFormBase
    {
        private readonly Document doc;
        private readonly Grid grid;
        private readonly Arc arc;

        private Label lbAngle;
        private ComboBox cmbAngle;
        private Button btnOK;
        private Button btnCancel;
        private ErrorProvider errorProvider;

        public GridArcAngleForm(UIApplication uiApp, ElementId id)
        {
            doc = uiApp.ActiveUIDocument.Document;
            grid = doc.GetElement(id) as Grid;
            arc = grid == null ? null : grid.Curve as Arc;
            if (arc == null)
            {
                throw new ArgumentException("所选元素不是圆弧轴网！");
            }
            InitializeComponent();
            // 配置表中的常用角度（按SortIndex）；读不到配置时列表为空
            DataTable dtAngle = CommonFunc.GetArcGridAngleConfig();
            if (dtAngle != null && dtAngle.Columns.Contains("AngleValue"))
            {
                DataView view = dtAngle.DefaultView;
                view.Sort = "SortIndex";
                foreach (DataRowView row in view)
                {
                    cmbAngle.Items.Add(row["AngleValue"].ToString());
                }
            }
            cmbAngle.Text = Math.Round(Angle(arc), 4).ToString();
        }

        /// <summary>
        /// 圆弧的圆心角（度）
        /// </summary>
        public static double Angle(Arc arc)
        {
            return (arc.GetEndParameter(1) - arc.GetEndParameter(0)) * 180.0 / Math.PI;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double angle;
            if (!double.TryParse(cmbAngle.Text, out angle) || angle <= 0 || angle > 360)
            {
                errorProvider.SetError(cmbAngle, "角度应大于0且不大于360");
                return;
            }
            errorProvider.SetError(cmbAngle, "");
            double start = arc.GetEndParameter(0);
            Arc newArc = Arc.Create(arc.Center, arc.Radius, start, start + angle * Math.PI / 180.0, arc.XDirection, arc.YDirection);
            using (Transaction trans = new Transaction(doc, "圆弧轴网角度"))
            {
                trans.Start();
                grid.SetCurveInView(DatumExtentType.Model, doc.ActiveView, newArc);
                trans.Commit();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.lbAngle = new Label();
            this.cmbAngle = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.errorProvider = new ErrorProvider();
            this.SuspendLayout();
            this.lbAngle.AutoSize = true;
            this.lbAngle.Location = new Point(12, 18);
            this.lbAngle.Name = "lbAngle";
            this.lbAngle.Text = "圆心角(°)";
            this.cmbAngle.Location = new Point(90, 14);
            this.cmbAngle.Name = "cmbAngle";
            this.cmbAngle.Size = new Size(120, 23);
            this.btnOK.Location = new Point(40, 52);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(130, 52);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.errorProvider.ContainerControl = this;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 90);
            this.Controls.Add(this.lbAngle);
            this.Controls.Add(this.cmbAngle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridArcAngleForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "圆弧轴网角度";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
