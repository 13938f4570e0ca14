/*
 * Models one stretch of a ramp: a centre curve, optional left and right edge curves, and a private
 * sub-ramp plus a crease chain used to place slope breaks along it. Segments are chained through
 * Previous and Next. Join, Slide, AverageSub and Average move creases along that chain and slide
 * the sub-ramp by the distances between crease points. The edge curves reach the sub-ramp only
 * after both have been set through SetLeftCurve and SetRightCurve. Slide and AverageSub
 * dereference Previous, so they need a segment that has one.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class Segment
    {
        private Ramp subRamp;
        private CurveType curveType;
        private Crease crease;
        private Curve centerCurve;
        private Curve leftCurve;
        private Curve rightCurve;
        private Segment previousSegment;
        private Segment nextSegment;
        public Ramp Owner
        {
            get;
            private set;
        }
        public CurveType SegmentType
        {
            get;
            set;
        }
        public Curve CenterCurve
        {
            get
            {
                return this.centerCurve;
            }
        }
        public Curve LeftCurve
        {
            get
            {
                return this.leftCurve;
            }
        }
        public Curve RightCurve
        {
            get
            {
                return this.rightCurve;
            }
        }
        public Segment Previous
        {
            get;
            set;
        }
        public Segment Next
        {
            get;
            set;
        }
        public bool IsTop
        {
            get
            {
                return this.Previous == null;
            }
        }
        public bool IsBottom
        {
            get
            {
                return this.Next == null;
            }
        }
        public Crease Crease
        {
            get
            {
                return this.crease;
            }
        }
        /// <summary>
        /// The PointPosition value itself is passed as the endpoint index, so only values Revit
        /// accepts as an endpoint index (0 or 1) work. Left reads the left curve, Right reads the
        /// right curve, and every other value reads the centre curve.
        /// </summary>
        public XYZ this[PointPosition index]
        {
            get
            {
                XYZ result;
                if (index != PointPosition.Left)
                {
                    if (index != PointPosition.Right)
                    {
                        result = this.centerCurve.GetEndPoint((int)index);
                    }
                    else
                    {
                        result = this.rightCurve.GetEndPoint((int)index);
                    }
                }
                else
                {
                    result = this.leftCurve.GetEndPoint((int)index);
                }
                return result;
            }
        }
        public double CurveLength
        {
            get
            {
                return this.centerCurve.Length;
            }
        }
        /// <summary>
        /// The sub-ramp takes the owner's widths as they are now and starts with the centre curve
        /// only. The crease takes the owner's Direct value, so ramp must not be null.
        /// </summary>
        public Segment(Curve curve, Ramp ramp)
        {
            this.Owner = ramp;
            this.centerCurve = curve;
            this.SegmentType = CurveType.NOTFINISHED;
            this.nextSegment = null;
            this.previousSegment = null;
            this.subRamp = new Ramp(this.Owner.LeftWidth, this.Owner.RightWidth);
            this.subRamp.Add(curve);
            this.curveType = CurveType.NOTDEFINE;
            this.crease = new Crease(this.Owner.Direct);
        }
        /// <summary>
        /// Changes the width on the owning ramp, so it affects every segment of that ramp. The
        /// sub-ramp built in the constructor keeps the width it was given.
        /// </summary>
        public void SetLeftWidth(double leftWidth)
        {
            this.Owner.LeftWidth = leftWidth;
        }
        public void SetRightWidth(double rightWidth)
        {
            this.Owner.RightWidth = rightWidth;
        }
        /// <summary>
        /// The usable length is the curve length less however much length exceeds the distance
        /// between the two creases, floored at zero. With a curve of 10, length 4 and distance 3,
        /// the result is 9; with length 2 it stays 10. A zero slope on either crease is replaced by
        /// its owner's default slope.
        /// </summary>
        public void Join(Crease first, Crease second, double length)
        {
            double distance = second.CurrentPoint.Position.DistanceTo(first.CurrentPoint.Position);
            double length2 = this.CurveLength - Math.Max(0.0, length - distance);
            double slopeFirst = (first.CurrentSlope != 0.0) ? first.CurrentSlope : first.Owner.DeafaultSlope;
            double slopeSecond = (second.CurrentSlope != 0.0) ? second.CurrentSlope : second.Owner.DeafaultSlope;
            this.subRamp.Join(length2, slopeFirst, slopeSecond);
        }
        /// <summary>
        /// The slide distance is the gap from the current crease point to its next point. When
        /// there are no more lengths than the previous segment's sub-ramp entries, the previous
        /// crease also slides and the creases are rebuilt through AverageSub.
        /// </summary>
        public void Slide(bool isReverse, Crease current, double[] lengths)
        {
            double distance = current.NextPoint.Position.DistanceTo(current.CurrentPoint.Position);
            if (lengths.Length <= this.Previous.subRamp.Count)
            {
                this.Previous.crease.Slide();
            }
            if (isReverse)
            {
                this.subRamp.Slide(distance, true);
            }
            else
            {
                this.subRamp.Slide(distance, false);
            }
            current.Slide();
            if (lengths.Length <= this.Previous.subRamp.Count)
            {
                this.AverageSub(isReverse, current, lengths, lengths.Length);
            }
        }
        /// <summary>
        /// Rebuilds breaks in the chosen direction, then averages the previous segment over at most
        /// its owner's count minus one creases. For example, a count of 7 with 5 creases becomes 4.
        /// </summary>
        public void AverageSub(bool isReverse, Crease current, double[] lengths, int count)
        {
            if (isReverse)
            {
                this.BreakIsReverse(lengths);
            }
            else
            {
                this.BreakNoReverse(lengths);
            }
            if (count >= this.Previous.Owner.Count)
            {
                count = this.Previous.Owner.Count - 1;
            }
            this.Previous.Average(isReverse, count);
            current.Slide();
        }
        /// <summary>
        /// Walks from this segment's crease backward (reverse) or forward, visiting at most count
        /// creases; a count of zero or less visits none. A visited crease with no upper crease
        /// still uses up one step. For each one that has an upper crease, the sub-ramp slides by
        /// the distance between the two points, then the crease slides.
        /// </summary>
        public void Average(bool isReverse, int count)
        {
            if (isReverse)
            {
                for (Crease previous = this.crease.Previous; previous != null; previous = previous.Previous)
                {
                    int remaining = count;
                    count = remaining - 1;
                    if (remaining <= 0)
                    {
                        break;
                    }
                    Crease creaseUpper = previous.CreaseUpper;
                    if (creaseUpper != null)
                    {
                        double distance = previous.CurrentPoint.Position.DistanceTo(creaseUpper.CurrentPoint.Position);
                        this.subRamp.Slide(distance, true);
                        previous.Slide();
                    }
                }
                return;
            }
            for (Crease next = this.crease.Next; next != null; next = next.Next)
            {
                int remaining = count;
                count = remaining - 1;
                if (remaining <= 0)
                {
                    break;
                }
                Crease creaseUpper2 = next.CreaseUpper;
                if (creaseUpper2 != null)
                {
                    double distance2 = next.CurrentPoint.Position.DistanceTo(creaseUpper2.CurrentPoint.Position);
                    this.subRamp.Slide(distance2, false);
                    next.Slide();
                }
            }
        }
        /// <summary>
        /// The lengths are cumulative positions. Each break gets the difference from the one
        /// before, so [2, 5, 9] gives lengths 2, 3 and 4. Lengths past the crease owner's count
        /// delete the lower crease of the previous crease instead.
        /// </summary>
        private void BreakNoReverse(double[] lengths)
        {
            XYZ leftStart = this.LeftCurve.GetEndPoint(0);
            XYZ centerStart = this.CenterCurve.GetEndPoint(0);
            XYZ rightStart = this.RightCurve.GetEndPoint(0);
            for (int i = 0; i < lengths.Length; i++)
            {
                if (i < this.crease.Owner.Count)
                {
                    // The value this call returns is not kept.
                    this.crease.Next.CurrentPoint.Position.GetNewSlope0(this.crease.CurrentPoint.Position);
                    double segmentLength = 0.0;
                    if (i == 0)
                    {
                        segmentLength = lengths[i];
                    }
                    else
                    {
                        segmentLength = lengths[i] - lengths[i - 1];
                    }
                    Crease nextCrease = this.crease.Next;
                    nextCrease.CurrentSlope = 0.0;
                    nextCrease.CurrentLength = segmentLength;
                    // The start points are passed by ref, so anything Copy writes back into them
                    // carries into the next iteration.
                    this.crease.Next.CurrentPoint.Copy(ref leftStart, ref centerStart, ref rightStart);
                    this.crease.Next.Slide();
                }
                else
                {
                    this.crease.Previous.CreaseLower.Delete();
                }
            }
        }
        /// <summary>
        /// Same cumulative-to-step conversion as the forward case, tracked with a running total.
        /// Passing the crease field by ref lets each insertion move this segment's crease pointer
        /// backward.
        /// </summary>
        private void BreakIsReverse(double[] lengths)
        {
            XYZ leftStart = this.LeftCurve.GetEndPoint(0);
            XYZ centerStart = this.CenterCurve.GetEndPoint(0);
            XYZ rightStart = this.RightCurve.GetEndPoint(0);
            double length = 0.0;
            for (int i = 0; i < lengths.Length; i++)
            {
                if (i < this.crease.Owner.Count)
                {
                    double segmentLength = lengths[i] - length;
                    length = lengths[i];
                    this.InsertIsReverse(ref this.crease, segmentLength, 0.0, leftStart, centerStart, rightStart);
                }
                else
                {
                    Crease previous = this.crease.Previous;
                    previous.CreaseUpper.Delete();
                }
            }
        }
        /// <summary>
        /// If the previous crease lies within 0.001 of the pointer, it is reused as the break and
        /// no new crease is inserted. Either way, pointer ends one step back and marked as a break.
        /// Its own previous crease gets slope 0, the new length and the copied points, so a crease
        /// must exist two steps back. The slope argument is not read.
        /// </summary>
        private void InsertIsReverse(ref Crease pointer, double newLength, double slope, XYZ left, XYZ center, XYZ right)
        {
            if (pointer.Previous != null && pointer.Previous.CurrentPoint.Position.DistanceTo(pointer.CurrentPoint.Position) < 0.001)
            {
                pointer = pointer.Previous;
                pointer.SetBreak();
                pointer.Previous.CurrentSlope = 0.0;
                pointer.Previous.CurrentLength = newLength;
                pointer.Previous.CurrentPoint.Copy(ref left, ref center, ref right);
                return;
            }
            pointer.Owner.Insert(pointer.CurrentPoint, false);
            pointer.Previous.CurrentPoint.Position.GetNewSlope0(pointer.CurrentPoint.Position);
            pointer = pointer.Previous;
            pointer.SetBreak();
            pointer.Previous.CurrentSlope = 0.0;
            pointer.Previous.CurrentLength = newLength;
            pointer.Previous.CurrentPoint.Copy(ref left, ref center, ref right);
        }
        /// <summary>
        /// The stored length is newLength less the previous crease's length; with no previous
        /// crease it is 0 rather than newLength. For example, 7 after a length of 3 stores 4. After
        /// inserting with the true flag, pointer advances to its next crease, which must exist. The
        /// slope argument is not read.
        /// </summary>
        public void InsertNoReverse(ref Crease pointer, double newLength, double slope, XYZ left, XYZ center, XYZ right)
        {
            pointer.CurrentPoint.Position.GetNewSlope0(pointer.Next.CurrentPoint.Position);
            double length = 0.0;
            if (pointer.Previous != null)
            {
                length = newLength - pointer.Previous.CurrentLength;
            }
            pointer.Owner.Insert(pointer.CurrentPoint, true);
            pointer = pointer.Next;
            pointer.CurrentSlope = 0.0;
            pointer.CurrentLength = length;
            pointer.CurrentPoint.Copy(ref left, ref center, ref right);
        }
        /// <summary>
        /// Adds the left-defined flag to the segment type. The edges are added to the sub-ramp only
        /// once the flags equal DEFINED, which takes both curves. Any failure there is rethrown as
        /// a DrawException that wraps the original.
        /// </summary>
        public void SetLeftCurve(Curve leftCurve)
        {
            this.leftCurve = leftCurve;
            this.SegmentType |= CurveType.LEFTDEFINED;
            try
            {
                if (this.SegmentType == CurveType.DEFINED)
                {
                    this.subRamp.Add(leftCurve, this.rightCurve);
                }
            }
            catch (Exception innerException)
            {
                throw new DrawException(ExceptionType.EXCEPTION_SEGMENTDEFINE_DEFINE, innerException);
            }
        }
        public void SetRightCurve(Curve rightCurve)
        {
            this.rightCurve = rightCurve;
            this.SegmentType |= CurveType.RIGHTDEFINED;
            try
            {
                if (this.SegmentType == CurveType.DEFINED)
                {
                    this.subRamp.Add(this.leftCurve, rightCurve);
                }
            }
            catch (Exception innerException)
            {
                throw new DrawException(ExceptionType.EXCEPTION_SEGMENTDEFINE_DEFINE, innerException);
            }
        }
    }
}
