// Part of the stand-in for Revit's API: ellipses (evaluated for real) and NURBS splines (which need Revit's kernel).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DoubleArray : IEnumerable
    {
        internal readonly List<double> items = new List<double>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Ellipse : Curve
    {
        readonly double start, end;

        Ellipse(XYZ center, double rx, double ry, XYZ x, XYZ y, double start, double end)
        {
            Center = center; RadiusX = rx; RadiusY = ry; XDirection = x; YDirection = y; this.start = start; this.end = end;
        }

        public XYZ Center { get; }
        public double RadiusX { get; }
        public double RadiusY { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        public override bool IsBound => true;
        /// <summary>
        /// This is the sum of 720 chords, so it comes out slightly shorter than the exact arc
        /// length Revit gives.
        /// </summary>
        public override double Length => Enumerable.Range(0, 720).Sum(i => PointAt(P(i / 720.0)).DistanceTo(PointAt(P((i + 1) / 720.0))));

        double P(double f) => start + (end - start) * f;

        public static Curve CreateCurve(XYZ center, double radiusX, double radiusY, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            // This stub normalizes the axes instead of checking them, and never checks that they
            // are perpendicular. Revit rejects axes that are not unit length and orthogonal.
            if (radiusX <= 0 || radiusY <= 0 || endParameter <= startParameter)
                throw new Exceptions.ArgumentException("The radii or the parameters are not valid for an ellipse.");
            return new Ellipse(center, radiusX, radiusY, xAxis.Normalize(), yAxis.Normalize(), startParameter, endParameter);
        }

        public override double GetEndParameter(int index) => index == 0 ? start : end;

        internal override XYZ PointAt(double t) => Center + XDirection * (RadiusX * Math.Cos(t)) + YDirection * (RadiusY * Math.Sin(t));

        internal override double ClosestParameter(XYZ point)
        {
            double best = start, step = (end - start) / 720;
            for (int i = 0; i <= 720; i++) if (PointAt(P(i / 720.0)).DistanceTo(point) < PointAt(best).DistanceTo(point)) best = P(i / 720.0);
            for (int k = 0; k < 60; k++, step /= 2)
                foreach (double t in new[] { best - step, best + step })
                    if (t >= start && t <= end && PointAt(t).DistanceTo(point) < PointAt(best).DistanceTo(point)) best = t;
            return best;
        }

        public override Curve CreateTransformed(Transform transform)
        {
            XYZ x = transform.OfVector(XDirection), y = transform.OfVector(YDirection);
            return new Ellipse(transform.OfPoint(Center), RadiusX * x.GetLength(), RadiusY * y.GetLength(), x.Normalize(), y.Normalize(), start, end);
        }

        public override IList<XYZ> Tessellate() => Enumerable.Range(0, 49).Select(i => PointAt(P(i / 48.0))).ToList();
    }

    public class NurbSpline : Curve
    {
        NurbSpline() { }

        public int Degree { get; }
        public bool isClosed { get; }
        public bool isRational { get; }
        public DoubleArray Knots { get; } = new DoubleArray();
        public DoubleArray Weights { get; } = new DoubleArray();
        public IList<XYZ> CtrlPoints { get; } = new List<XYZ>();

        static Exception Kernel(string member) => new InvalidOperationException("NurbSpline." + member + " needs Revit's kernel.");

        /// <summary>
        /// Every member below throws here, unlike Revit, which builds and evaluates the spline.
        /// </summary>
        public static NurbSpline Create(IList<XYZ> controlPoints, IList<double> weights, IList<double> knots, int degree, bool closed, bool rational) =>
            throw Kernel("Create");

        public override bool IsBound => throw Kernel("IsBound");
        public override double Length => throw Kernel("Length");
        public override double GetEndParameter(int index) => throw Kernel("GetEndParameter");
        public override Curve CreateTransformed(Transform transform) => throw Kernel("CreateTransformed");
        public override IList<XYZ> Tessellate() => throw Kernel("Tessellate");
        internal override XYZ PointAt(double parameter) => throw Kernel("Evaluate");
        internal override double ClosestParameter(XYZ point) => throw Kernel("Project");
    }
}
