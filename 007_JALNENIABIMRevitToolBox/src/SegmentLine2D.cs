using System;
using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙预览中网格线的一段: 画布上从 P1 到 P2 的线段。
    /// </summary>
    public class SegmentLine2D
    {
        /// <summary>
        /// 起点(没有时为 null)
        /// </summary>
        public PointF? P1 { get; set; }

        /// <summary>
        /// 终点(没有时为 null)
        /// </summary>
        public PointF? P2 { get; set; }

        /// <summary>
        /// 沿 U 方向(水平)
        /// </summary>
        public bool UDirection { get { return P1 != null && P2 != null && Math.Abs(P1.Value.Y - P2.Value.Y) < 1e-3; } }

        /// <summary>
        /// 沿 V 方向(竖直)
        /// </summary>
        public bool VDirection { get { return P1 != null && P2 != null && Math.Abs(P1.Value.X - P2.Value.X) < 1e-3; } }

        public SegmentLine2D(PointF p1, PointF p2)
        {
            P1 = p1;
            P2 = p2;
        }

        /// <summary>
        /// 与另一段的交点(端点相接也算), 不相交时为 null
        /// </summary>
        public PointF? GetIntersectPoint(SegmentLine2D other)
        {
            if (P1 == null || P2 == null || other.P1 == null || other.P2 == null)
            {
                return null;
            }
            PointF a = P1.Value, b = P2.Value, c = other.P1.Value, d = other.P2.Value;
            double rx = b.X - a.X, ry = b.Y - a.Y, sx = d.X - c.X, sy = d.Y - c.Y;
            double denom = rx * sy - ry * sx;
            if (Math.Abs(denom) < 1e-9)
            {
                return null;
            }
            double t = ((c.X - a.X) * sy - (c.Y - a.Y) * sx) / denom;
            double u = ((c.X - a.X) * ry - (c.Y - a.Y) * rx) / denom;
            const double tol = 1e-6;
            if (t < -tol || t > 1 + tol || u < -tol || u > 1 + tol)
            {
                return null;
            }
            return new PointF((float)(a.X + t * rx), (float)(a.Y + t * ry));
        }
    }
}
