/*
 * Describes one grid-line segment of a curtain-wall preview: two optional canvas points, mullion
 * types for its start, middle and end, and the panels on either side. Direction checks and
 * intersection work on the float points P1 and P2. The WPF point properties read and write those
 * same two fields. The 3D points and the centre point are stored separately and never derived from
 * them.
 */
using System;
using System.Drawing;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙预览中网格线的一段: 画布上从 P1 到 P2 的线段, 及其竖梃类型和两侧的嵌板。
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

        /// <summary>
        /// 起点(与 P1 为同一点)
        /// </summary>
        public System.Windows.Point FirstPoint2D
        {
            // A missing P1 reads as (0,0), so this property cannot tell an absent point from a
            // real origin.
            get { return P1 == null ? new System.Windows.Point() : new System.Windows.Point(P1.Value.X, P1.Value.Y); }
            // The setter narrows the value to float, and afterwards P1 is never null.
            set { P1 = new PointF((float)value.X, (float)value.Y); }
        }

        /// <summary>
        /// 终点(与 P2 为同一点)
        /// </summary>
        public System.Windows.Point SecondPoint2D
        {
            get { return P2 == null ? new System.Windows.Point() : new System.Windows.Point(P2.Value.X, P2.Value.Y); }
            set { P2 = new PointF((float)value.X, (float)value.Y); }
        }

        public System.Windows.Point FirstPoint { get { return FirstPoint2D; } }

        /// <summary>
        /// Not computed from P1 and P2; it holds whatever was last assigned.
        /// </summary>
        public System.Windows.Point CenterPoint2D { get; set; }

        /// <summary>
        /// Not synchronised with the 2D points.
        /// </summary>
        public XYZ FirstPoint3D { get; set; }

        public XYZ SecondPoint3D { get; set; }

        /// <summary>
        /// 段的起、中、终部分的竖梃类型
        /// </summary>
        public MullionTypeInfo FirstSeg2dMullionType { get; } = new MullionTypeInfo();
        /// <summary>
        /// These instances are created once and cannot be replaced, so callers change their
        /// TypeName and TypeId instead.
        /// </summary>
        public MullionTypeInfo CenterSeg2dMullionType { get; } = new MullionTypeInfo();
        public MullionTypeInfo SecondSeg2dMullionType { get; } = new MullionTypeInfo();

        /// <summary>
        /// 是否在幕墙边界上
        /// </summary>
        public bool IsBoundSegmentLine { get; set; }

        public double SegIndex { get; set; }

        public int UGridLineIndex { get; set; }

        public int VGridLineIndex { get; set; }

        /// <summary>
        /// 段两侧的嵌板
        /// </summary>
        public Panel2D FirstPanel { get; set; }
        public Panel2D SecondPanel { get; set; }

        /// <summary>
        /// Both points start null, so the direction checks return false and the intersection is
        /// null until the points are set.
        /// </summary>
        public SegmentLine2D()
        {
        }

        public SegmentLine2D(PointF p1, PointF p2)
        {
            P1 = p1;
            P2 = p2;
        }

        /// <summary>
        /// 段一侧的嵌板: 默认第一侧, isSecond 时第二侧
        /// </summary>
        public Panel2D GetPanel(bool isSecond = false)
        {
            return isSecond ? SecondPanel : FirstPanel;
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
            // This is the cross product of the two direction vectors. Near zero means parallel or
            // collinear, including overlapping collinear segments, and all of these return null.
            double denom = rx * sy - ry * sx;
            if (Math.Abs(denom) < 1e-9)
            {
                return null;
            }
            // t is the position along this segment and u the position along the other, solved from
            // a + t·r = c + u·s. For example, (0,0)-(2,0) against (1,-1)-(1,1) gives denom 4, t
            // 0.5 and u 0.5, so the point is (1,0).
            double t = ((c.X - a.X) * sy - (c.Y - a.Y) * sx) / denom;
            double u = ((c.X - a.X) * ry - (c.Y - a.Y) * rx) / denom;
            const double tol = 1e-6;
            // The small tolerance lets segments that meet exactly at an endpoint count as
            // intersecting despite float error.
            if (t < -tol || t > 1 + tol || u < -tol || u > 1 + tol)
            {
                return null;
            }
            // The point is built along this segment and narrowed to float.
            return new PointF((float)(a.X + t * rx), (float)(a.Y + t * ry));
        }
    }

    /// <summary>
    /// 网格线或线段的竖梃类型(名称与 Id)
    /// </summary>
    public class MullionTypeInfo
    {
        /// <summary>
        /// Both values stay null until assigned.
        /// </summary>
        public string TypeName { get; set; }
        public ElementId TypeId { get; set; }
    }
}
