using System.Drawing;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Segment between two PointF points in float precision. The setters store points as given, so
    /// start and end keep no order and may coincide.
    /// </summary>
    public class Line2D
    {
        private PointF m_startPoint;
        private PointF m_endPoint;

        /// <summary>
        /// 起点;
        /// </summary>
        public PointF StartPoint
        {
            // PointF is a struct, so this getter returns a copy. Writing StartPoint.X directly
            // does not compile, and changing the copy leaves the line unchanged, so assign a whole
            // new PointF instead.
            get
            {
                return m_startPoint;
            }
            set
            {
                m_startPoint = value;
            }
        }

        /// <summary>
        /// 终点;
        /// </summary>
        public PointF EndPoint
        {
            // Same copy rule as StartPoint.
            get
            {
                return m_endPoint;
            }
            set
            {
                m_endPoint = value;
            }
        }
        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Line2D()
        {
        }

        /// <summary>
        /// 构造函数;
        /// </summary>
        /// <param name="startPoint">起点</param>
        /// <param name="endPoint">终点</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Line2D(PointF startPoint, PointF endPoint)
        {
        }

        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Line2D(Line2D line2D)
        {
        }

        /// <summary>
        /// 线的起点和终点中,x坐标较小的点;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PointF GetSmallXPoint()
        {
            return PointF.Empty;
        }

        /// <summary>
        /// 线的起点和终点中,y坐标较小的点;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PointF GetSmallYPoint()
        {
            return PointF.Empty;
        }

        /// <summary>
        /// 判断一个线段是否在当前线段上;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsOnLocationCurve(Line2D line2d)
        {
            return false;
        }

        /// <summary>
        /// 判断一个点,是否相交于一条线上的两个点。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsBetweenPoints(XYZ startPoint, XYZ endPoint, double length, XYZ point)
        {
            // Works on Revit XYZ points in double precision, unlike the PointF members of this
            // class.
            return false;
        }

        /// <summary>
        /// 判断两个点,是否相等。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsPointsEqual(PointF pa, PointF pb)
        {
            return false;
        }

    }
}
