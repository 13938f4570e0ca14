using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 曲线切割与求交 (the part of CurveHelper that CurveHelper.cs calls)
    /// </summary>
    public static partial class CurveHelper
    {
        /// <summary>
        /// 翻转弧线(不持久化)
        /// </summary>
        public static Curve ReversePinCurve(this Curve curve, Document doc)
        {
            return curve.ReverseCurve(doc);
        }

        /// <summary>
        /// 获取弧线上点的高度: the rebuilt arc keeps the given height.
        /// </summary>
        private static double GetZ(XYZ point, XYZ center, double radius, bool isCounterclockwise, double z)
        {
            return z;
        }

        /// <summary>
        /// 用平面切割曲线: the piece before the plane and the piece after it, in the curve's direction;
        /// a curve that does not cross the plane comes back whole in both places.
        /// </summary>
        private static Curve[] CurveSplitter(Curve curve, Plane plane)
        {
            Func<double, double> side = t => plane.Normal.DotProduct(curve.Evaluate(t, true) - plane.Origin);
            double low = 0, high = 1;
            if (side(low) * side(high) > 0)
            {
                return new Curve[] { curve, curve };
            }
            for (int i = 0; i < 60; i++)
            {
                double middle = (low + high) / 2;
                if (side(low) * side(middle) <= 0)
                {
                    high = middle;
                }
                else
                {
                    low = middle;
                }
            }
            double cut = (low + high) / 2;
            return new Curve[] { GetPiece(curve, 0, cut), GetPiece(curve, cut, 1) };
        }

        /// <summary>
        /// 曲线在两个归一化参数之间的一段
        /// </summary>
        private static Curve GetPiece(Curve curve, double from, double to)
        {
            XYZ start = curve.Evaluate(from, true);
            XYZ end = curve.Evaluate(to, true);
            if (curve is Arc)
            {
                return Arc.Create(start, end, curve.Evaluate((from + to) / 2, true));
            }
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// 按交点更新直线: the first line, extended or cut to meet the second (both taken as unbounded),
        /// runs from the intersection to its end farther from it; parallel lines leave it unchanged.
        /// </summary>
        private static Curve UpDateCurveByIntersection(Line first, Line second)
        {
            XYZ d1 = first.Direction.Normalize();
            XYZ d2 = second.Direction.Normalize();
            double cos = d1.DotProduct(d2);
            double denominator = 1 - cos * cos;
            if (Math.Abs(denominator) < 1e-9)
            {
                return first;
            }
            XYZ r = first.GetEndPoint(0) - second.GetEndPoint(0);
            double s = (cos * d2.DotProduct(r) - d1.DotProduct(r)) / denominator;
            XYZ intersection = first.GetEndPoint(0) + d1 * s;
            return Line.CreateBound(intersection, GetFartherEnd(first, intersection));
        }

        /// <summary>
        /// 按交点更新弧线: the first arc, on its own circle, runs from the crossing with the second arc's circle
        /// (the one nearer to the first arc) to its end farther from it; circles that do not cross leave it unchanged.
        /// </summary>
        private static Curve UpDateCurveByIntersection(Arc first, Arc second)
        {
            XYZ c1 = first.Center;
            XYZ between = new XYZ(second.Center.X - c1.X, second.Center.Y - c1.Y, 0);
            double d = between.GetLength();
            double r1 = first.Radius;
            double r2 = second.Radius;
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            double h = Math.Sqrt(r1 * r1 - a * a);
            if (d == 0 || double.IsNaN(h))
            {
                return first;
            }
            XYZ unit = between / d;
            XYZ foot = c1 + unit * a;
            XYZ across = new XYZ(-unit.Y, unit.X, 0) * h;
            XYZ p1 = foot + across;
            XYZ p2 = foot - across;
            XYZ intersection = first.Distance(p1) <= first.Distance(p2) ? p1 : p2;
            XYZ end = GetFartherEnd(first, intersection);
            XYZ middle = (intersection - c1) + (end - c1);
            return Arc.Create(intersection, end, c1 + middle.Normalize() * r1);
        }

        /// <summary>
        /// 曲线离某点较远的端点
        /// </summary>
        private static XYZ GetFartherEnd(Curve curve, XYZ point)
        {
            return curve.GetEndPoint(0).DistanceTo(point) >= curve.GetEndPoint(1).DistanceTo(point) ? curve.GetEndPoint(0) : curve.GetEndPoint(1);
        }
    }
}
