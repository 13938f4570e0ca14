/*
 * Lets the user type spacings for the horizontal (U) and vertical (V) grid lines of one curtain
 * wall and writes them to the wall. On opening, ResumeData turns the wall's current U and V
 * positions into spacing lists and shows them as comma-separated text. ValidText parses and checks
 * a box when Enter is pressed or the box is left, and stores its spacings only if they pass. Apply
 * checks both boxes again and stores both lists. It then deletes the active grid's lines and adds
 * new ones at the running sums of the spacings, all inside one action passed to the transaction
 * helper. A successful apply raises GridsDataChangedEvent and makes the Close button return OK
 * instead of Cancel.
 */
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Dialog for entering horizontal (U) and vertical (V) grid spacings and previewing the
    /// resulting grid lines inside the curtain wall frame.
    /// </summary>
    public class DesignGridForm : RevitToolFormBase
    {
        /// <summary>
        /// The handler takes no arguments, so subscribers must read the grid data back from the
        /// form after the event fires.
        /// </summary>
        public delegate void GridsDataChangedHandler();

        /// <summary>
        /// Wall wrapper that supplies the current grid positions, the wall height and length in
        /// feet, the active curtain grid and points on the wall; every read and write of grid lines
        /// here goes through it.
        /// </summary>
        private RevitCurtain m_revitCurtain;
        private ElementType m_panelType;//选择的嵌板类型

        /// <summary>
        /// The four frame corners are held in the order left-down, right-down, right-up, left-up,
        /// going round the frame.
        /// </summary>
        private XYZ m_leftDown;
        private XYZ m_rightDown;
        private XYZ m_rightUp;
        private XYZ m_leftUp;

        private double m_Ulength;
        private double m_Vlength;

        /// <summary>
        /// U lists hold the horizontal grid lines and V lists the vertical ones. Each direction
        /// keeps its start points, end points, 2D lines and drawing paths in separate lists.
        /// </summary>
        private List<XYZ> m_uStartGridPoints;//横向网格点起点
        private List<XYZ> m_uEndGridPoints;//横向网格点终点

        private List<XYZ> m_vStartGridPoints;
        private List<XYZ> m_vEndGridPoints;

        private List<GridLine2D> m_uGridLines;//横向线长数组
        private List<GridLine2D> m_vGridLines;

        private List<System.Drawing.Drawing2D.GraphicsPath> m_uGridLinePaths;
        private List<System.Drawing.Drawing2D.GraphicsPath> m_vGridLinePaths;

        private List<List<System.Drawing.Drawing2D.GraphicsPath>> m_uSegLinePaths;
        private List<List<System.Drawing.Drawing2D.GraphicsPath>> m_vSegLinePaths;

        /// <summary>
        /// The event is null while nobody subscribes, so raising it needs a null check.
        /// </summary>
        public event GridsDataChangedHandler GridsDataChangedEvent;

        /// <summary>
        /// Stays true until an Apply returns Succeeded, and a later failed Apply sets it back to
        /// true; the Close button maps it to Cancel or OK.
        /// </summary>
        private bool m_noApply;
        Matrix4 m_matrix3DTo2D;

        /// <summary>
        /// Spacings in millimetres between consecutive lines, the first measured from zero;
        /// SetUGridLines and SetVGridLines read these lists, not the text boxes.
        /// </summary>
        List<double> m_uSpacings;
        List<double> m_vSpacings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbX;
        private System.Windows.Forms.TextBox tbY;
        private System.Windows.Forms.Label lbX;
        private System.Windows.Forms.Label lbY;
        private System.Windows.Forms.Button btnXClear;
        private System.Windows.Forms.Button btnYClear;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lbDataStyle;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesignGridForm(RevitCurtain revitCurtain, ElementType panelType)
        {
            m_revitCurtain = revitCurtain;
            m_panelType = panelType;
            m_uSpacings = new List<double>();
            m_vSpacings = new List<double>();
            // Starts as not applied, so closing without a successful Apply reports Cancel.
            m_noApply = true;
            // The controls must exist before ResumeData writes into tbX and tbY.
            InitializeUI();
            ResumeData();
        }

        #region 检查数据和设置初始状态
        /// <summary>
        /// 初始化界面;
        /// </summary>
        private void InitializeUI()
        {
            this.Text = "网格设计";
            this.ClientSize = new System.Drawing.Size(420, 170);
            this.lbX = new Label { Text = "横向网格间距(mm)", Location = new System.Drawing.Point(12, 16), AutoSize = true };
            this.tbX = new TextBox { Name = "tbX", Location = new System.Drawing.Point(130, 12), Width = 200 };
            this.btnXClear = new Button { Name = "btnXClear", Text = "清除", Location = new System.Drawing.Point(336, 10), Width = 70 };
            this.lbY = new Label { Text = "竖向网格间距(mm)", Location = new System.Drawing.Point(12, 50), AutoSize = true };
            this.tbY = new TextBox { Name = "tbY", Location = new System.Drawing.Point(130, 46), Width = 200 };
            this.btnYClear = new Button { Name = "btnYClear", Text = "清除", Location = new System.Drawing.Point(336, 44), Width = 70 };
            // This label shows the format hint, is overwritten with validation errors, and gets
            // the same hint back once input passes.
            this.lbDataStyle = new Label { Name = "lbDataStyle", Text = "格式: 1000,1500 或 3*1000 (自墙底、墙起点起)", Location = new System.Drawing.Point(12, 84), AutoSize = true };
            this.btnApply = new Button { Name = "btnApply", Text = "应用", Location = new System.Drawing.Point(250, 126), Width = 75 };
            this.btnExit = new Button { Name = "btnExit", Text = "关闭", Location = new System.Drawing.Point(331, 126), Width = 75 };
            this.Controls.AddRange(new Control[] { lbX, tbX, btnXClear, lbY, tbY, btnYClear, lbDataStyle, btnApply, btnExit });
            this.btnXClear.Click += btnXClear_Click;
            this.btnYClear.Click += btnYClear_Click;
            this.tbX.KeyPress += tbX_KeyPress;
            this.tbX.KeyUp += tbX_KeyUp;
            this.tbX.Leave += tbX_Leave;
            this.tbY.KeyPress += tbY_KeyPress;
            this.tbY.KeyUp += tbY_KeyUp;
            this.tbY.Leave += tbY_Leave;
            this.btnApply.Click += btnApply_Click;
            // Assigning DialogResult closes the form when it is shown modally.
            this.btnExit.Click += (sender, e) => this.DialogResult = m_noApply ? DialogResult.Cancel : DialogResult.OK;
        }

        private void ResumeData()
        {
            // 现有网格线之间的间距
            var heights = m_revitCurtain.UPositions;
            var distances = m_revitCurtain.VPositions;
            // Each spacing is the gap to the previous position, the first taken from zero, then
            // converted to millimetres and rounded to 0.1; positions 1.0, 2.5 and 4.0 ft give gaps
            // of 1.0, 1.5 and 1.5 ft before conversion.
            m_uSpacings = heights.Select((h, i) => Math.Round((h - (i == 0 ? 0 : heights[i - 1])) * PublicUtility.Feet2Millimeters, 1)).ToList();
            m_vSpacings = distances.Select((d, i) => Math.Round((d - (i == 0 ? 0 : distances[i - 1])) * PublicUtility.Feet2Millimeters, 1)).ToList();
            // Writes the spacings in the comma-separated form that StrToDouble reads back.
            tbX.Text = string.Join(",", m_uSpacings);
            tbY.Text = string.Join(",", m_vSpacings);
        }
        #endregion

        #region 事件响应;
        private void DesignGridForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void btnXClear_Click(object sender, EventArgs e)
        {
            // Only the text and the list are emptied; the wall keeps its lines until Apply, where
            // the empty box parses to an empty list and every U line is removed with none added.
            tbX.Text = string.Empty;
            m_uSpacings.Clear();
        }

        private void btnYClear_Click(object sender, EventArgs e)
        {
            tbY.Text = string.Empty;
            m_vSpacings.Clear();
        }

        private void tbX_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 只收数字、小数点、逗号、乘号和退格
            e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == '*' || e.KeyChar == '\b');
        }

        private void tbX_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp still sees Enter even though KeyPress drops its '\r' character, so Enter
            // starts validation.
            if (e.KeyCode == Keys.Enter)
            {
                ValidText(tbX.Text, true);
            }
        }

        private void tbX_Leave(object sender, EventArgs e)
        {
            ValidText(tbX.Text, true);
        }

        private void tbY_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The Y box uses the same key filter as the X box.
            tbX_KeyPress(sender, e);
        }

        private void tbY_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ValidText(tbY.Text, false);
            }
        }

        private void tbY_Leave(object sender, EventArgs e)
        {
            ValidText(tbY.Text, false);
        }

        private StringBuilder DimTextsToText(List<DimText> dimTexts)
        {
            return null;
        }
        #endregion

        #region 检验数据
        private void ValidText(string strSpacings, bool isUGridLine)
        {
            // Only text that passes replaces the stored spacings, so a bad entry leaves the
            // previous list in place.
            string error = ValidGridNum(strSpacings, isUGridLine);
            lbDataStyle.Text = error.Length > 0 ? error : "格式: 1000,1500 或 3*1000 (自墙底、墙起点起)";
            if (error.Length == 0)
            {
                SetPreGridLines(strSpacings, isUGridLine);
            }
        }

        private string ValidGridNum(string str, bool isUGridLine)
        {
            // StrToDouble returns null for any malformed or non-positive part, which is reported
            // before the sum is checked.
            var spacings = StrToDouble(str);
            if (spacings == null)
            {
                return "间距格式不对";
            }
            // 间距之和须小于墙高(横向线)或墙长(竖向线)
            double limit = (isUGridLine ? m_revitCurtain.WallHeight : m_revitCurtain.WallLength) * PublicUtility.Feet2Millimeters;
            if (spacings.Sum() >= limit)
            {
                return (isUGridLine ? "横向" : "竖向") + "间距之和须小于" + Math.Round(limit) + "mm";
            }
            // An empty string means valid; callers test its Length, and btnApply_Click joins both
            // results.
            return "";
        }

        private void SetPreGridLines(string strSpacings, bool isUGridLine)
        {
            if (isUGridLine)
            {
                // The text is parsed again here, but callers only reach this after ValidGridNum
                // passed on the same text, so the result is not null.
                m_uSpacings = StrToDouble(strSpacings);
            }
            else
            {
                m_vSpacings = StrToDouble(strSpacings);
            }
        }
        #endregion

        #region 计算;
        /// <summary>
        /// 把字符串间距数组,转化为横向分格线在框架中对应的角点2维坐标;
        /// </summary>
        private List<GridLine2D> GetGridLines2D(List<double> spacings, XYZ startPoint, XYZ endPoint, XYZ endBoundPoint, XYZ startNormal, XYZ endNormal, bool isUGridLine)
        {
            return null;
        }

        private List<double> StrToDouble(string tbString)
        {
            // "1000,1500" 或 "3*1000"; 不是正数时为 null
            var result = new List<double>();
            // RemoveEmptyEntries skips blank pieces, so "1000,,1500" and a trailing comma are
            // accepted and an empty string gives an empty list.
            foreach (string part in tbString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] factors = part.Split('*');
                int count = 1;
                double value;
                // A part is rejected for more than one '*', a count that is not an integer of at
                // least 1, or a value that fails to parse or is not above zero, and one bad part
                // nulls the whole result; "2*500,750" gives 500, 500, 750, while "2.5*500" gives
                // null.
                if (factors.Length > 2 || (factors.Length == 2 && (!int.TryParse(factors[0], out count) || count < 1))
                    || !double.TryParse(factors[factors.Length - 1], out value) || value <= 0)
                {
                    return null;
                }
                result.AddRange(Enumerable.Repeat(value, count));
            }
            return result;
        }

        private void SetUGridLines()
        {
            // Runs inside the Apply action: it first deletes every U line of the active grid, then
            // adds one line per stored spacing.
            var grid = m_revitCurtain.ActiveCurtainGrid;
            var old = grid.GetUGridLineIds();
            if (old.Count > 0)
            {
                m_revitCurtain.CurtainWall.Document.Delete(old);
            }
            double height = 0;
            foreach (double spacing in m_uSpacings)
            {
                // The running sum turns spacings into positions; spacings 1000 and 1500 mm place
                // lines at heights of 1000 and 2500 mm, each converted back to feet.
                height += spacing / PublicUtility.Feet2Millimeters;
                // The point is taken at half the wall length so it lies on the wall; true requests
                // a U line, and oneSegmentOnly false makes the line run across the whole grid.
                grid.AddGridLine(true, m_revitCurtain.PointOnWall(m_revitCurtain.WallLength / 2, height), false);
            }
        }

        private void SetVGridLines()
        {
            var grid = m_revitCurtain.ActiveCurtainGrid;
            var old = grid.GetVGridLineIds();
            if (old.Count > 0)
            {
                m_revitCurtain.CurtainWall.Document.Delete(old);
            }
            double distance = 0;
            foreach (double spacing in m_vSpacings)
            {
                distance += spacing / PublicUtility.Feet2Millimeters;
                // Same as the U case, but positions run along the wall length from its start and
                // are sampled at half the wall height.
                grid.AddGridLine(false, m_revitCurtain.PointOnWall(distance, m_revitCurtain.WallHeight / 2), false);
            }
        }
        #endregion

        #region 选取界面;

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Both boxes are checked together, so neither direction is written when either is
            // invalid; both messages appear in the label.
            string error = ValidGridNum(tbX.Text, true) + ValidGridNum(tbY.Text, false);
            if (error.Length > 0)
            {
                lbDataStyle.Text = error;
                return;
            }
            // Stores both lists from the current text, so they match the boxes even if ValidText
            // has not run on the latest edit.
            SetPreGridLines(tbX.Text, true);
            SetPreGridLines(tbY.Text, false);
            // Both replacements run in the one action passed to the helper, and its result decides
            // m_noApply.
            var result = LZTransactionUtil.SetTransaction("网格设计", m_revitCurtain.CurtainWall.Document, (int)TransactionType.creatGridLine, () =>
            {
                SetUGridLines();
                SetVGridLines();
            });
            m_noApply = result != EnumRvtResult.Succeeded;
            if (!m_noApply)
            {
                // Subscribers are notified only after a Succeeded result.
                GridsDataChangedEvent?.Invoke();
            }
        }
        #endregion

        /// <summary>
        /// Components are released only when disposing is true, because on the finalizer path other
        /// managed objects may already be finalized. The base call comes last so the form's own
        /// handle outlives its components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
