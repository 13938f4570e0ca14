/*
 * Models one ramp segment as a centre curve with left and right offset edges. Creases at its ends
 * hold left, centre and right points. Creases form a doubly linked chain that starts at the
 * segment's crease field, and the constructor builds that chain's first two links. Segments also
 * point to their neighbours along the ramp and, through the two-slot link array, to segments on
 * the other side.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道（Ramp）所用的段落成员：一段中线及其左右宽度、前后段落与折点、板轮廓曲线
    /// </summary>
    public partial class Segment
    {
        /// <summary>
        /// 后一个段落
        /// </summary>
        public Segment next;

        /// <summary>
        /// 前一个段落
        /// </summary>
        public Segment previous;

        /// <summary>
        /// 段落终点处的折点
        /// </summary>
        public Crease nextCrease;

        /// <summary>
        /// 段落起点处的折点
        /// </summary>
        public Crease previousCrease;

        /// <summary>
        /// 首段落的起始轮廓曲线
        /// </summary>
        public Curve[] startSSCurves;

        /// <summary>
        /// 段落构造器
        /// </summary>
        /// <param name="owner">所属坡道</param>
        /// <param name="basicCurve">段落中线</param>
        /// <param name="leftWidth">左侧宽度</param>
        /// <param name="rightWidth">右侧宽度</param>
        public Segment(Ramp owner, Curve basicCurve, double leftWidth, double rightWidth)
        {
            this.Owner = owner;
            this.BasicCurve = basicCurve;
            this.centerCurve = basicCurve;
            this.LeftWidth = leftWidth;
            this.RightWidth = rightWidth;
            // The left edge uses the negated width, so the two edges land on opposite sides of the
            // centre curve.
            this.leftCurve = GeometryHelper.GetCurveWithWidth(basicCurve, -leftWidth);
            this.rightCurve = GeometryHelper.GetCurveWithWidth(basicCurve, rightWidth);
            this.CreasePara = new CreasePara();
            this.LinkSegment = new SegmentLink[2];
            // The first crease takes the start points of the left edge, centre and right edge, and
            // nextCrease takes their end points. Linking them gives a chain of two, so Count is 2
            // right after construction.
            this.crease = new Crease(this, this.leftCurve.GetEndPoint(0), basicCurve.GetEndPoint(0), this.rightCurve.GetEndPoint(0));
            this.nextCrease = new Crease(this, this.leftCurve.GetEndPoint(1), basicCurve.GetEndPoint(1), this.rightCurve.GetEndPoint(1));
            this.crease.Next = this.nextCrease;
            this.nextCrease.Previous = this.crease;
        }

        /// <summary>
        /// 段落中线
        /// </summary>
        public Curve BasicCurve { get; private set; }

        public double LeftWidth { get; private set; }

        public double RightWidth { get; private set; }

        /// <summary>
        /// 与另一侧段落的连接：0 连接前，1 连接后
        /// </summary>
        public SegmentLink[] LinkSegment { get; private set; }

        /// <summary>
        /// 折点标高参数
        /// </summary>
        public CreasePara CreasePara { get; private set; }

        /// <summary>
        /// 段落面标高：中线起点标高加折点高度
        /// </summary>
        public double SurfaceElevation
        {
            // For example, a centre curve starting at Z 10 with a crease height of 0.5 gives 10.5.
            get { return BasicCurve.GetEndPoint(0).Z + CreasePara.Height; }
        }

        /// <summary>
        /// 默认坡度
        /// </summary>
        public double DeafaultSlope { get; set; }

        public Document Doc
        {
            get { return Owner.Doc; }
        }

        /// <summary>
        /// 中线方向的水平角
        /// </summary>
        public double Angle
        {
            get
            {
                // Uses the chord between the endpoints, not the tangent, and ignores Z. Atan2
                // gives radians from -π to π, so a segment running toward -X gives π.
                XYZ d = BasicCurve.GetEndPoint(1) - BasicCurve.GetEndPoint(0);
                return Math.Atan2(d.Y, d.X);
            }
        }

        public XYZ Start
        {
            get { return BasicCurve.GetEndPoint(0); }
        }

        public XYZ End
        {
            get { return BasicCurve.GetEndPoint(1); }
        }

        /// <summary>
        /// 段落上的折点数
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                for (Crease c = this.crease; c != null; c = c.Next)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// 起点处的左右半宽线：中点到左端点、中点到右端点
        /// </summary>
        public Curve[] DoubleSSCurves
        {
            get
            {
                // The first line runs from the left edge's start to the centre start, and the
                // second from there to the right edge's start, so together they cross the start
                // from left to right.
                return new Curve[] { Line.CreateBound(leftCurve.GetEndPoint(0), Start), Line.CreateBound(Start, rightCurve.GetEndPoint(0)) };
            }
        }

        /// <summary>
        /// 终点处的左右半宽线（终点到左端点、右端点到终点），各自退后半个宽度：坡道再按半宽平移回终点处
        /// </summary>
        public Curve[] CreateFinalCurve()
        {
            Curve left = Line.CreateBound(End, leftCurve.GetEndPoint(1));
            Curve right = Line.CreateBound(rightCurve.GetEndPoint(1), End);
            // Both lines point from the right side toward the left. Each is offset by half the
            // width of its own side, the left one by a positive amount and the right one by a
            // negative amount.
            return new Curve[] { GeometryHelper.GetCurveWithWidth(left, LeftWidth / 2), GeometryHelper.GetCurveWithWidth(right, -(RightWidth / 2)) };
        }

        /// <summary>
        /// 板轮廓曲线：起始轮廓（若有）、中线和本段落所在一侧的边线
        /// </summary>
        public IEnumerable<Curve> SSCurves
        {
            get
            {
                // Yielded lazily, so each enumeration creates a new reversed left edge. The start
                // profile comes first only on a segment where startSSCurves has been set.
                if (startSSCurves != null)
                {
                    foreach (Curve c in startSSCurves)
                    {
                        yield return c;
                    }
                }
                yield return BasicCurve;
                yield return leftCurve.CreateReversed();
            }
        }

        /// <summary>
        /// 在当前折点之后（或之前）插入一个折点
        /// </summary>
        public void Insert(CreasePoint point, bool after)
        {
            Crease inserted = new Crease(this, point.Left, point.Position, point.Right);
            if (after)
            {
                inserted.Next = this.crease.Next;
                inserted.Previous = this.crease;
                // The neighbour's back link is updated only when a neighbour exists. Inserting
                // after the last crease makes the new crease the tail.
                if (this.crease.Next != null)
                {
                    this.crease.Next.Previous = inserted;
                }
                this.crease.Next = inserted;
            }
            else
            {
                // Here the new crease becomes the predecessor of the crease field, which stays in
                // place. The loops in this class start from that field, so they do not reach the
                // new crease.
                inserted.Previous = this.crease.Previous;
                inserted.Next = this.crease;
                if (this.crease.Previous != null)
                {
                    this.crease.Previous.Next = inserted;
                }
                this.crease.Previous = inserted;
            }
        }

        /// <summary>
        /// 折点高度清零，左右端点回到中线标高
        /// </summary>
        public void ResetLeftRightHeight()
        {
            for (Crease c = this.crease; c != null; c = c.Next)
            {
                // Every crease reached from the crease field gets the same call, pairing zero with
                // its own centre point's Z.
                c.SetHeight(0, c.CenterPoint.Z, 0, c.CenterPoint.Z);
            }
        }

        /// <summary>
        /// 反转段落方向：中线反向，左右交换
        /// </summary>
        public void ReverseDirection()
        {
            BasicCurve = BasicCurve.CreateReversed();
            centerCurve = BasicCurve;
            Curve left = leftCurve;
            // The old left edge is kept first because leftCurve is overwritten. Each edge is
            // reversed as it switches sides, so both still run in the new direction.
            leftCurve = rightCurve.CreateReversed();
            rightCurve = left.CreateReversed();
            double width = LeftWidth;
            LeftWidth = RightWidth;
            RightWidth = width;
            for (Crease c = this.crease; c != null; c = c.Next)
            {
                // Each crease on the chain is reversed in place; the crease and nextCrease fields
                // themselves are not swapped.
                c.Reverse();
            }
        }
    }
}
