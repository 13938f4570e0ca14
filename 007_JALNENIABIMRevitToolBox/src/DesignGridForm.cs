using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;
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

        private bool m_noApply;
        Matrix4 m_matrix3DTo2D;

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
            
        }

        #region 检查数据和设置初始状态
        /// <summary>
        /// 初始化界面;
        /// </summary>
        private void InitializeUI()
        {
            
        }

        private void ResumeData()
        {
            
        }
        #endregion

        #region 事件响应;
        private void DesignGridForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void btnXClear_Click(object sender, EventArgs e)
        {
            
        }

        private void btnYClear_Click(object sender, EventArgs e)
        {
            
        }

        private void tbX_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void tbX_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        private void tbX_Leave(object sender, EventArgs e)
        {
            
        }

        private void tbY_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void tbY_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        private void tbY_Leave(object sender, EventArgs e)
        {
            
        }

        private StringBuilder DimTextsToText(List<DimText> dimTexts)
        {
            return null;
        }
        #endregion

        #region 检验数据
        private void ValidText(string strSpacings, bool isUGridLine)
        {
        }

        private string ValidGridNum(string str, bool isUGridLine)
        {
            return "";
        }

        private void SetPreGridLines(string strSpacings, bool isUGridLine)
        {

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
            return null;
        }

        private void SetUGridLines()
        {

        }

        private void SetVGridLines()
        {
        }
        #endregion

        #region 选取界面;

        private void btnApply_Click(object sender, EventArgs e)
        {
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
