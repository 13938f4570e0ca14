/*
 * Part of Crease that works on a doubly linked chain of crease points through previous and next,
 * each with left, center and right XYZ points, a length and a slope. It exposes the neighbours and
 * snapshots of the points, and raises heights with Slide or sets them with SetHeight. Delete
 * unlinks a point from the chain. BindWithEditor writes the points into SlabShapeEditor instances
 * to shape one or two ramp slabs. SetHeight needs left, center and right to be non-null first.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 折点在段落上的移动、断开和标高设置
    /// </summary>
    public partial class Crease
    {
        /// <summary>
        /// 独立折点（无所属段落），只记录方向
        /// </summary>
        public Crease(XYZ direct)
        {
            // Only Direct is set; the chain links and the three points keep their default values.
            Direct = direct;
        }

        /// <summary>
        /// 折点方向
        /// </summary>
        public XYZ Direct { get; private set; }

        /// <summary>
        /// 上一层折点（后一个）
        /// </summary>
        public Crease CreaseUpper
        {
            get { return next; }
        }

        /// <summary>
        /// 下一层折点（前一个）
        /// </summary>
        public Crease CreaseLower
        {
            get { return previous; }
        }

        /// <summary>
        /// 折点段长度
        /// </summary>
        public double CurrentLength
        {
            get { return Length; }
            set { Length = value; }
        }

        /// <summary>
        /// 折点坡度
        /// </summary>
        public double CurrentSlope
        {
            get { return Slope; }
            set { Slope = value; }
        }

        /// <summary>
        /// 折点位置
        /// </summary>
        public CreasePoint CurrentPoint
        {
            // Each get builds a new CreasePoint, so changing this crease later does not alter a
            // snapshot already taken.
            get { return new CreasePoint(left, center, right); }
        }

        /// <summary>
        /// 后一个折点的位置；没有时为本折点
        /// </summary>
        public CreasePoint NextPoint
        {
            // On the last crease of the chain this returns the crease's own point, so callers need
            // no null check.
            get { return (next ?? this).CurrentPoint; }
        }

        /// <summary>
        /// 是否为断点
        /// </summary>
        public bool IsBreak { get; private set; }

        public void SetBreak()
        {
            IsBreak = true;
        }

        /// <summary>
        /// 沿坡度滑动：本折点标高按段长与坡度抬高
        /// </summary>
        public void Slide()
        {
            // Example: length 10 and slope 0.05 give a rise of 0.5, which is added to every
            // non-null point's Z. Repeated calls keep adding.
            double rise = CurrentLength * CurrentSlope;
            left = left == null ? null : new XYZ(left.X, left.Y, left.Z + rise);
            center = center == null ? null : new XYZ(center.X, center.Y, center.Z + rise);
            right = right == null ? null : new XYZ(right.X, right.Y, right.Z + rise);
        }

        /// <summary>
        /// 从折点链中删除本折点
        /// </summary>
        public void Delete()
        {
            // The neighbours are joined to each other before this crease clears its own links, so
            // deleting B from A-B-C leaves A-C.
            if (previous != null)
            {
                previous.next = next;
            }
            if (next != null)
            {
                next.previous = previous;
            }
            next = null;
            previous = null;
        }

        /// <summary>
        /// 设置折点标高：左端点为 aTop + dTop，右端点为 aBottom + dBottom，中点取两者平均
        /// </summary>
        public void SetHeight(double aTop, double dTop, double aBottom, double dBottom)
        {
            // Example: aTop 3, dTop 0.5, aBottom 2, dBottom 0.2 give left Z 3.5, right Z 2.2 and
            // center Z 2.85. A null point throws here.
            left = new XYZ(left.X, left.Y, aTop + dTop);
            right = new XYZ(right.X, right.Y, aBottom + dBottom);
            // This must follow the two lines above because it averages the new left and right
            // heights.
            center = new XYZ(center.X, center.Y, (left.Z + right.Z) / 2);
            Offset = dTop;
        }

        /// <summary>
        /// 单板坡道：按曲线的坡向设置折点标高
        /// </summary>
        public void SetHeight(double aTop, double dTop, double aBottom, double dBottom, Curve curve)
        {
            SetHeight(aTop, dTop, aBottom, dBottom);
            // Length becomes the curve length, so a later Slide rises over the whole curve.
            Length = curve.Length;
        }

        /// <summary>
        /// 把折点的左右端点画到两块坡道板的轮廓上
        /// </summary>
        public void BindWithEditor(SlabShapeEditor topEditor, SlabShapeEditor bottomEditor)
        {
            // The center point goes into both editors so the two slabs meet along a shared middle
            // line.
            topEditor.DrawPoint(left);
            topEditor.DrawPoint(center);
            bottomEditor.DrawPoint(center);
            bottomEditor.DrawPoint(right);
        }

        /// <summary>
        /// 把折点的左、中、右点画到单块坡道板的轮廓上
        /// </summary>
        public void BindWithEditor(SlabShapeEditor editor)
        {
            editor.DrawPoint(left);
            editor.DrawPoint(center);
            editor.DrawPoint(right);
        }
    }
}
