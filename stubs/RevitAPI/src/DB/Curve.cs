// Part of the stand-in for Revit's API: curves (Line, Arc) that evaluate, project and intersect for real, and curve collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public enum SetComparisonResult { LeftEmpty, RightEmpty, BothEmpty, Disjoint, Overlap, Subset, Superset, Equal }

    public class IntersectionResult
    {
        internal IntersectionResult(XYZ point, double parameter, double distance, UV uv)
        {
            XYZPoint = point; Parameter = parameter; Distance = distance; UVPoint = uv;
        }

        public XYZ XYZPoint { get; }
        public double Parameter { get; }
        public double Distance { get; }
        public UV UVPoint { get; }
    }

    public class IntersectionResultArray : IEnumerable
    {
        internal readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IntersectionResult get_Item(int index) => items[index];
        [IndexerName("Items")] public IntersectionResult this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract class Curve : GeometryObject
    {
        /// <summary>Distance under which two points count as the same (feet).</summary>
        internal const double Tolerance = 1e-6;

        public abstract bool IsBound { get; }
        public abstract double Length { get; }
        public abstract double GetEndParameter(int index);
        public abstract Curve CreateTransformed(Transform transform);
        public abstract IList<XYZ> Tessellate();
        internal abstract XYZ PointAt(double parameter);
        /// <summary>Raw parameter of the curve point nearest to the point, within the bounds.</summary>
        internal abstract double ClosestParameter(XYZ point);

        /// <summary>Stand-in: Line, Arc and Ellipse reverse; other curves need Revit's kernel.</summary>
        public virtual Curve CreateReversed()
        {
            throw new System.InvalidOperationException("Curve.CreateReversed: reversing a " + GetType().Name + " needs Revit's kernel.");
        }

        public Curve Clone() => CreateTransformed(Transform.Identity);

        /// <summary>Period of a cyclic curve: 2π for an arc.</summary>
        public double Period => this is Arc ? 2 * Math.PI : throw new Exceptions.InvalidOperationException("The curve is not cyclic.");

        /// <summary>Stand-in: lines and arcs whose plane is normal to the reference vector; the offset side is tangent × reference.</summary>
        public Curve CreateOffset(double offsetDist, XYZ referenceVector)
        {
            var line = this as Line;
            if (line != null)
                return CreateTransformed(Transform.CreateTranslation(line.Direction.CrossProduct(referenceVector).Normalize() * offsetDist));
            var arc = this as Arc;
            if (arc != null)
            {
                double radius = arc.Radius + (arc.Normal.DotProduct(referenceVector) > 0 ? offsetDist : -offsetDist);
                return Arc.Create(arc.Center, radius, arc.GetEndParameter(0), arc.GetEndParameter(1), arc.XDirection, arc.YDirection);
            }
            throw new System.InvalidOperationException("Curve.CreateOffset: offsetting a " + GetType().Name + " needs Revit's kernel.");
        }

        public XYZ GetEndPoint(int index)
        {
            if (!IsBound) throw new Exceptions.InvalidOperationException("The curve is unbound.");
            return PointAt(GetEndParameter(index));
        }

        public XYZ get_EndPoint(int index) => GetEndPoint(index);

        /// <summary>The reference of the curve when it is an element's geometry; null for a free curve.</summary>
        public Reference Reference { get; internal set; }

        /// <summary>Stand-in: the point (Origin) and the first and second derivatives (BasisX, BasisY), by central differences.</summary>
        public Transform ComputeDerivatives(double parameter, bool normalized)
        {
            double t = normalized ? GetEndParameter(0) + parameter * (GetEndParameter(1) - GetEndParameter(0)) : parameter, h = 1e-4 * (GetEndParameter(1) - GetEndParameter(0));
            XYZ p = PointAt(t), a = PointAt(t - h), b = PointAt(t + h);
            var tf = Transform.Identity;
            tf.Origin = p;
            tf.BasisX = (b - a) / (2 * h);
            tf.BasisY = (b - 2 * p + a) / (h * h);
            tf.BasisZ = XYZ.Zero;
            return tf;
        }

        public XYZ Evaluate(double parameter, bool normalized) =>
            PointAt(normalized ? GetEndParameter(0) + parameter * (GetEndParameter(1) - GetEndParameter(0)) : parameter);

        public IntersectionResult Project(XYZ point)
        {
            double t = ClosestParameter(point);
            XYZ q = PointAt(t);
            return new IntersectionResult(q, t, q.DistanceTo(point), null);
        }

        public double Distance(XYZ point) => Project(point).Distance;

        internal bool Contains(XYZ point) => Distance(point) < Tolerance;

        /// <summary>Points that tell whether this curve lies on another curve: its ends and middle.</summary>
        internal IEnumerable<XYZ> Samples() =>
            IsBound ? new[] { GetEndPoint(0), Evaluate(0.5, true), GetEndPoint(1) }
                    : new[] { PointAt(-1e6), PointAt(0), PointAt(1e6) };

        public SetComparisonResult Intersect(Curve curve)
        {
            IntersectionResultArray unused;
            return Intersect(curve, out unused);
        }

        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = new IntersectionResultArray();
            List<XYZ> points;
            if (SameCarrier(this, curve))
            {
                bool inOther = Samples().All(curve.Contains), otherIn = curve.Samples().All(Contains);
                if (inOther && otherIn) return SetComparisonResult.Equal;
                if (inOther) return SetComparisonResult.Subset;
                if (otherIn) return SetComparisonResult.Superset;
                points = Ends(this).Where(curve.Contains).Concat(Ends(curve).Where(Contains)).ToList();
            }
            else
                points = Candidates(this, curve).Where(p => Contains(p) && curve.Contains(p)).ToList();
            foreach (XYZ p in points)
            {
                if (resultArray.items.Any(r => r.XYZPoint.DistanceTo(p) < Tolerance)) continue;
                double t = ClosestParameter(p);
                resultArray.items.Add(new IntersectionResult(PointAt(t), t, 0, new UV(t, curve.ClosestParameter(p))));
            }
            return resultArray.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }

        static IEnumerable<XYZ> Ends(Curve c) => c.IsBound ? new[] { c.GetEndPoint(0), c.GetEndPoint(1) } : new XYZ[0];

        static bool SameCarrier(Curve a, Curve b)
        {
            var la = a as Line; var lb = b as Line;
            if (la != null && lb != null)
                return la.Direction.CrossProduct(lb.Direction).GetLength() < 1e-9
                    && lb.Direction.CrossProduct(la.Origin - lb.Origin).GetLength() < Tolerance;
            var aa = a as Arc; var ab = b as Arc;
            return aa != null && ab != null && aa.Center.DistanceTo(ab.Center) < Tolerance
                && Math.Abs(aa.Radius - ab.Radius) < Tolerance && aa.Normal.CrossProduct(ab.Normal).GetLength() < 1e-9;
        }

        /// <summary>Points where the carriers (infinite line, full circle) of two curves may meet.</summary>
        static IEnumerable<XYZ> Candidates(Curve a, Curve b)
        {
            if (a is Line && b is Line)
            {
                Line l1 = (Line)a, l2 = (Line)b;
                XYZ d1 = l1.Direction, d2 = l2.Direction, w = l1.Origin - l2.Origin;
                double bb = d1.DotProduct(d2), denom = 1 - bb * bb;
                if (denom < 1e-12) return new XYZ[0];
                double d = d1.DotProduct(w), e = d2.DotProduct(w);
                XYZ p1 = l1.Origin + d1 * ((bb * e - d) / denom), p2 = l2.Origin + d2 * ((e - bb * d) / denom);
                return p1.DistanceTo(p2) < Tolerance ? new[] { (p1 + p2) / 2 } : new XYZ[0];
            }
            if (a is Arc && b is Line) return Candidates(b, a);
            if (a is Line && b is Arc)
            {
                Line l = (Line)a; Arc c = (Arc)b;
                double dn = l.Direction.DotProduct(c.Normal);
                if (Math.Abs(dn) > 1e-9)
                    return new[] { l.Origin + l.Direction * ((c.Center - l.Origin).DotProduct(c.Normal) / dn) };
                if (Math.Abs((l.Origin - c.Center).DotProduct(c.Normal)) > Tolerance) return new XYZ[0];
                return CircleLine(c, l.Origin, l.Direction);
            }
            if (a is Arc && b is Arc)
            {
                Arc c1 = (Arc)a, c2 = (Arc)b;
                XYZ n1 = c1.Normal, n2 = c2.Normal;
                if (n1.CrossProduct(n2).GetLength() < 1e-9)
                {
                    if (Math.Abs((c2.Center - c1.Center).DotProduct(n1)) > Tolerance) return new XYZ[0];
                    XYZ v = c2.Center - c1.Center;
                    double dist = v.GetLength();
                    if (dist < Tolerance) return new XYZ[0];
                    double along = (c1.Radius * c1.Radius - c2.Radius * c2.Radius + dist * dist) / (2 * dist);
                    double h2 = c1.Radius * c1.Radius - along * along;
                    if (h2 < -Tolerance) return new XYZ[0];
                    XYZ u = v / dist, foot = c1.Center + u * along, side = n1.CrossProduct(u);
                    double h = Math.Sqrt(Math.Max(0, h2));
                    return new[] { foot + side * h, foot - side * h };
                }
                // the line where the two planes meet, then that line against the first circle
                double cos = n1.DotProduct(n2), h1 = n1.DotProduct(c1.Center), hh2 = n2.DotProduct(c2.Center);
                XYZ origin = (n1 * (h1 - hh2 * cos) + n2 * (hh2 - h1 * cos)) / (1 - cos * cos);
                return CircleLine(c1, origin, n1.CrossProduct(n2).Normalize());
            }
            // Any pair of curves other than two lines, two arcs, or a line and an arc throws here,
            // unlike Revit, which can intersect its other curve kinds as well.
            throw new InvalidOperationException("Curve.Intersect: curve kind not available in the stand-in");
        }

        /// <summary>Points of a full circle and an infinite line lying in the circle's plane.</summary>
        static IEnumerable<XYZ> CircleLine(Arc c, XYZ origin, XYZ dir)
        {
            XYZ foot = origin + dir * (c.Center - origin).DotProduct(dir);
            double h = foot.DistanceTo(c.Center);
            if (h > c.Radius + Tolerance) return new XYZ[0];
            double k = Math.Sqrt(Math.Max(0, c.Radius * c.Radius - h * h));
            return new[] { foot + dir * k, foot - dir * k };
        }
    }

    public class Line : Curve
    {
        /// <summary>Revit's short curve tolerance (feet).</summary>
        internal const double ShortCurveTolerance = 0.00256026;
        readonly bool bound;
        readonly double length;

        Line(XYZ origin, XYZ direction, double length, bool bound)
        {
            Origin = origin; Direction = direction; this.length = length; this.bound = bound;
        }

        public XYZ Origin { get; }
        public XYZ Direction { get; }
        public override bool IsBound => bound;
        public override double Length => bound ? length : double.PositiveInfinity;

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double l = endpoint1.DistanceTo(endpoint2);
            if (l < ShortCurveTolerance)
                throw new Exceptions.ArgumentException("Curve length is too small for Revit's tolerance (as identified by Application.ShortCurveTolerance).");
            return new Line(endpoint1, (endpoint2 - endpoint1) / l, l, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, direction.Normalize(), 0, false);

        public override double GetEndParameter(int index) =>
            bound ? (index == 0 ? 0 : length) : (index == 0 ? double.NegativeInfinity : double.PositiveInfinity);

        internal override XYZ PointAt(double parameter) => Origin + Direction * parameter;

        internal override double ClosestParameter(XYZ point)
        {
            double t = (point - Origin).DotProduct(Direction);
            return bound ? Math.Max(0, Math.Min(length, t)) : t;
        }

        public override Curve CreateTransformed(Transform transform) =>
            bound ? CreateBound(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1)))
                  : CreateUnbound(transform.OfPoint(Origin), transform.OfVector(Direction));

        public override IList<XYZ> Tessellate() => new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };

        public override Curve CreateReversed() =>
            bound ? CreateBound(GetEndPoint(1), GetEndPoint(0)) : CreateUnbound(Origin, Direction.Negate());
    }

    public class Arc : Curve
    {
        readonly double start, end;

        Arc(XYZ center, double radius, double start, double end, XYZ xAxis, XYZ yAxis)
        {
            Center = center; Radius = radius; this.start = start; this.end = end; XDirection = xAxis; YDirection = yAxis;
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        /// <summary>True when the arc turns counter-clockwise seen from above (its normal points up).</summary>
        public bool IsCounterclockwise => Normal.Z > 0;
        public override bool IsBound => true;
        public override double Length => Radius * (end - start);

        /// <summary>The arc from end0 through pointOnArc to end1.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ ab = pointOnArc - end0, ac = end1 - end0, n = ab.CrossProduct(ac);
            double nn = n.DotProduct(n);
            if (nn < 1e-18) throw new Exceptions.ArgumentException("The points are collinear.");
            XYZ center = end0 + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * nn);
            XYZ x = (end0 - center).Normalize(), y = n.Normalize().CrossProduct(x);
            XYZ v = end1 - center;
            double a1 = Math.Atan2(v.DotProduct(y), v.DotProduct(x));
            if (a1 <= 0) a1 += 2 * Math.PI;
            return new Arc(center, end0.DistanceTo(center), 0, a1, x, y);
        }

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            Create(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            if (radius <= 0 || endAngle <= startAngle || endAngle - startAngle > 2 * Math.PI + 1e-9)
                throw new Exceptions.ArgumentException("The radius or the angles are not valid for an arc.");
            return new Arc(center, radius, startAngle, endAngle, xAxis.Normalize(), yAxis.Normalize());
        }

        public override double GetEndParameter(int index) => index == 0 ? start : end;

        internal override XYZ PointAt(double parameter) =>
            Center + XDirection * (Radius * Math.Cos(parameter)) + YDirection * (Radius * Math.Sin(parameter));

        internal override double ClosestParameter(XYZ point)
        {
            XYZ v = point - Center;
            double a = Math.Atan2(v.DotProduct(YDirection), v.DotProduct(XDirection));
            while (a < start) a += 2 * Math.PI;
            while (a >= start + 2 * Math.PI) a -= 2 * Math.PI;
            if (a <= end) return a;
            return a - end < start + 2 * Math.PI - a ? end : start;
        }

        public override Curve CreateReversed() => Create(GetEndPoint(1), GetEndPoint(0), Evaluate(0.5, true));

        public override Curve CreateTransformed(Transform transform)
        {
            XYZ x = transform.OfVector(XDirection);
            return new Arc(transform.OfPoint(Center), Radius * x.GetLength(), start, end,
                x.Normalize(), transform.OfVector(YDirection).Normalize());
        }

        public override IList<XYZ> Tessellate()
        {
            int n = Math.Max(2, (int)Math.Ceiling((end - start) / (Math.PI / 24)));
            return Enumerable.Range(0, n + 1).Select(i => PointAt(start + (end - start) * i / n)).ToList();
        }
    }

    public class CurveArray : IEnumerable
    {
        readonly List<Curve> items = new List<Curve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Curve curve) => items.Add(curve);
        public void Insert(Curve curve, int index) => items.Insert(index, curve);
        public void Clear() => items.Clear();
        public Curve get_Item(int index) => items[index];
        [IndexerName("Items")] public Curve this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public void RemoveAt(int index) => items.RemoveAt(index);
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        readonly List<Curve> items = new List<Curve>();

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var c in curves) loop.Append(c);
            return loop;
        }

        public void Append(Curve curve)
        {
            if (items.Count > 0 && !items[items.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0), Curve.Tolerance))
                throw new Exceptions.ArgumentException("The curve is not contiguous with the previous curve.");
            items.Add(curve);
        }

        public int NumberOfCurves() => items.Count;

        /// <summary>Stand-in: empties the loop.</summary>
        public void Clear() => items.Clear();

        public static CurveLoop CreateViaCopy(CurveLoop original)
        {
            var loop = new CurveLoop();
            loop.items.AddRange(original.items.Select(c => c.Clone()));
            return loop;
        }

        public void Flip()
        {
            var reversed = items.Select(c => c.CreateReversed()).Reverse().ToList();
            items.Clear();
            items.AddRange(reversed);
        }

        /// <summary>The loop's turning sense seen from the tip of normal (the signed area of its tessellation).</summary>
        public bool IsCounterclockwise(XYZ normal)
        {
            var pts = items.SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList();
            double area = 0;
            for (int i = 0; i < pts.Count; i++) area += pts[i].CrossProduct(pts[(i + 1) % pts.Count]).DotProduct(normal);
            return area > 0;
        }

        public bool IsOpen() =>
            items.Count == 0 || !items[items.Count - 1].GetEndPoint(1).IsAlmostEqualTo(items[0].GetEndPoint(0), Curve.Tolerance);

        public IEnumerator<Curve> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
