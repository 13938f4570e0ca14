using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    /// <summary>
    /// Geometry helpers working in Revit internal units (feet); tolerances such as 1e-5 and 0.0001
    /// below are lengths in feet.
    /// </summary>
    public static class LzGeometryTool
    {
        /// <summary>
        /// 求交
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetCurveIntersections(Curve curve1, Curve curve2)
        {
            // Only an Overlap result yields points; any other comparison result or an empty result
            // array gives an empty list, never null.
            List<XYZ> intersectionPoints = new List<XYZ>();
            // This Intersect call only classifies; the overload below is needed to get the actual
            // points.
            SetComparisonResult setComparisonResult = curve1.Intersect(curve2);
            if (setComparisonResult == SetComparisonResult.Overlap)
            {
                IntersectionResultArray intersectionResultArray;
                curve1.Intersect(curve2, out intersectionResultArray);

                if (null != intersectionResultArray && intersectionResultArray.Size > 0)
                {
                    foreach (IntersectionResult intersectionResult in intersectionResultArray)
                    {
                        intersectionPoints.Add(intersectionResult.XYZPoint);
                    }
                }
            }

            return intersectionPoints;
        }

        /// <summary>
        /// 已知圆心、起点和终点创建一条圆弧，圆弧法向与normal一致
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Arc CreateArc(Document doc, XYZ ptCenter, XYZ ptStart, XYZ ptEnd, XYZ normal)
        {
            Autodesk.Revit.DB.Line xAxis = Autodesk.Revit.DB.Line.CreateBound(ptCenter, ptCenter + new XYZ(1.0, 0.0, 0.0));
            Autodesk.Revit.DB.Line yAxis = Autodesk.Revit.DB.Line.CreateBound(ptCenter, ptCenter + new XYZ(0.0, 1.0, 0.0));

            // Angles of the start and end directions from the X and Y axes, in degrees, decide
            // which endpoint is passed first to Arc.Create.
            double dXStartVal = (ptStart.Subtract(ptCenter).LzAngelTo(xAxis.GetEndPoint(1).Subtract(ptCenter)) / Math.PI) * 180;
            double dYStartVal = (ptStart.Subtract(ptCenter).LzAngelTo(yAxis.GetEndPoint(1).Subtract(ptCenter)) / Math.PI) * 180;

            double dXEndVal = (ptEnd.Subtract(ptCenter).LzAngelTo(xAxis.GetEndPoint(1).Subtract(ptCenter)) / Math.PI) * 180;
            double dYEndVal = (ptEnd.Subtract(ptCenter).LzAngelTo(yAxis.GetEndPoint(1).Subtract(ptCenter)) / Math.PI) * 180;

            // A point on the arc running counterclockwise about normal from ptStart to ptEnd.
            XYZ vStart = ptStart - ptCenter;
            XYZ vEnd = ptEnd - ptCenter;
            XYZ vMid = vStart.Normalize() + vEnd.Normalize();
            if (vMid.IsZeroLength())
                vMid = normal.CrossProduct(vStart);
            else if (vStart.CrossProduct(vEnd).DotProduct(normal) < 0)
                vMid = vMid.Negate();
            XYZ ptOnArc = ptCenter + vMid.Normalize() * vStart.GetLength();

            Arc arc;

            if (dXStartVal > dYStartVal)
            {
                if (dXEndVal < dYEndVal)
                {
                    arc = Arc.Create(ptEnd, ptStart, ptOnArc);
                }
                else
                {
                    arc = Arc.Create(ptStart, ptEnd, ptOnArc);
                }
            }
            else
            {
                if (dXEndVal < dYEndVal)
                {
                    arc = Arc.Create(ptStart, ptEnd, ptOnArc);
                }
                else
                {
                    arc = Arc.Create(ptEnd, ptStart, ptOnArc);
                }
            }

            // The arc is reversed when its normal differs from normal, so the caller's normal
            // decides the direction of travel.
            if (arc.Normal.IsAlmostEqualTo(normal))
            {
                return arc;
            }
            else
            {
                return arc.CreateReversed() as Arc;
            }
        }

        /// <summary>
        /// 将曲线投影到高度为z的水平面上
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Curve CreateNewCurveOnHorizontalPlane(Document doc, Curve soureCurve, double z)
        {
            // Only lines, arcs, ellipses and NURBS splines are handled; any other curve type
            // returns null.
            if (soureCurve is Autodesk.Revit.DB.Line)
            {
                Autodesk.Revit.DB.Line sourLine = soureCurve as Autodesk.Revit.DB.Line;

                XYZ startPt = sourLine.GetEndPoint(0);
                XYZ endPt = sourLine.GetEndPoint(1);

                // Only Z is replaced, so a vertical line collapses to a point and CreateBound
                // throws for it.
                startPt = new XYZ(startPt.X, startPt.Y, z);
                endPt = new XYZ(endPt.X, endPt.Y, z);

                return Autodesk.Revit.DB.Line.CreateBound(startPt, endPt);
            }
            else if (soureCurve is Arc)
            {
                Arc sourArc = soureCurve as Arc;

                XYZ startPt = sourArc.GetEndPoint(0);
                XYZ endPt = sourArc.GetEndPoint(1);

                startPt = new XYZ(startPt.X, startPt.Y, z);
                endPt = new XYZ(endPt.X, endPt.Y, z);

                // Normalized parameter 0.5 is the arc's midpoint; with both ends it fixes the
                // flattened arc. An arc in a vertical plane projects to three collinear points,
                // which Arc.Create cannot take.
                XYZ middlePt = sourArc.Evaluate(0.5, true);
                middlePt = new XYZ(middlePt.X, middlePt.Y, z);

                Arc arc = Arc.Create(startPt, endPt, middlePt);
                return arc;
            }
            else if (soureCurve is Ellipse)
            {
                Ellipse sourEllipse = soureCurve as Ellipse;

                XYZ center = sourEllipse.Center;
                center = new XYZ(center.X, center.Y, z);

                double radiusX = sourEllipse.RadiusX;
                double radiusY = sourEllipse.RadiusY;

                // Z is dropped from the axes; they stay unit length only for the horizontal
                // ellipses accepted below.
                XYZ xaxis = sourEllipse.XDirection;
                xaxis = new XYZ(xaxis.X, xaxis.Y, 0);

                XYZ yaxis = sourEllipse.YDirection;
                yaxis = new XYZ(yaxis.X, yaxis.Y, 0);

                XYZ normal = sourEllipse.Normal;
                // Absolute components make the check below independent of whether the normal
                // points up or down.
                normal = new XYZ(Math.Abs(normal.X), Math.Abs(normal.Y), Math.Abs(normal.Z));

                double param0 = sourEllipse.GetEndParameter(0);
                double param1 = sourEllipse.GetEndParameter(1);

                // Only ellipses whose plane is within about 0.01 of horizontal are rebuilt; tilted
                // ones return null.
                if (Math.Abs(1 - Math.Abs(normal.Z)) > 0.01)
                {
                    return null;
                }
                else
                {
                    Curve ellipse = Ellipse.CreateCurve(center, radiusX, radiusY, xaxis, yaxis, param0, param1);
                    return ellipse;
                }
            }
            else if (soureCurve is NurbSpline)
            {
                NurbSpline sourSpline = soureCurve as NurbSpline;

                int degree = sourSpline.Degree;
                // isClosed is passed as the periodic flag; weights and knots are reused unchanged
                // and only the control points move to z.
                bool bPeriodic = sourSpline.isClosed;
                bool bRational = sourSpline.isRational;

                IList<double> knots = sourSpline.Knots.Cast<double>().ToList();
                IList<double> weights = sourSpline.Weights.Cast<double>().ToList();
                IList<XYZ> ctrlPoints = sourSpline.CtrlPoints;

                List<XYZ> spineCtrlPts = new List<XYZ>();
                foreach (XYZ ctrlPt in ctrlPoints)
                {
                    XYZ p = new XYZ(ctrlPt.X, ctrlPt.Y, z);
                    spineCtrlPts.Add(p);
                }

                return NurbSpline.Create(spineCtrlPts, weights, knots, degree, bPeriodic, bRational);
            }

            return null;
        }

        /// <summary>
        /// 合并两条直线
        /// </summary>
        /// <returns>如果不能合并则返回null，否则返回合并后的直线</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Autodesk.Revit.DB.Line combinTwoLineOfOnLine(Autodesk.Revit.DB.Line line1, Autodesk.Revit.DB.Line line2)
        {
            // Non-parallel lines give null; lines that only touch end to end or lie apart also
            // give null, since every test below needs an endpoint strictly inside the other line.
            if (!LinesIsParallel(line1, line2))
            {
                return null;
            }

            // The first endpoint found strictly inside the other line decides which two endpoints
            // span the result.
            if (Math.Abs(line1.Direction.X) > Math.Abs(line1.Direction.Y))
            {
                if (PointOnLineButStartEndPoint(line1.GetEndPoint(1), line2))
                {
                    return Line.CreateBound(line1.GetEndPoint(0), line2.GetEndPoint(1));
                }

                if (PointOnLineButStartEndPoint(line1.GetEndPoint(0), line2))
                {
                    return Line.CreateBound(line1.GetEndPoint(1), line1.Direction.IsAlmostEqualTo(line2.Direction) ? line2.GetEndPoint(0) : line2.GetEndPoint(1));
                }

                if (PointOnLineButStartEndPoint(line2.GetEndPoint(1), line1))
                {
                    return Line.CreateBound(line2.GetEndPoint(0), line1.GetEndPoint(1));
                }

                if (PointOnLineButStartEndPoint(line2.GetEndPoint(0), line1))
                {
                    return Line.CreateBound(line2.GetEndPoint(1), line1.GetEndPoint(1));
                }
            }
            else
            {
                if (PointOnLineButStartEndPoint(line1.GetEndPoint(1), line2))
                {
                    return Line.CreateBound(line1.GetEndPoint(0), line2.GetEndPoint(1));
                }
                else if (PointOnLineButStartEndPoint(line1.GetEndPoint(0), line2))
                {
                    return Line.CreateBound(line1.GetEndPoint(1), line1.Direction.IsAlmostEqualTo(line2.Direction) ? line2.GetEndPoint(0) : line2.GetEndPoint(1));
                }
                else if (PointOnLineButStartEndPoint(line2.GetEndPoint(1), line1))
                {
                    return Line.CreateBound(line2.GetEndPoint(0), line1.GetEndPoint(1));
                }
                else if (PointOnLineButStartEndPoint(line2.GetEndPoint(0), line1))
                {
                    return Line.CreateBound(line2.GetEndPoint(1), line1.GetEndPoint(1));
                }
            }

            return null;
        }

        /// <summary>
        /// 点是否在直线的延长线上
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool PointOnLineExtension(XYZ point, Autodesk.Revit.DB.Line line)
        {
            // Points on the segment, endpoints within 1e-5 included, return false.
            if (PointOnLine(point, line))
            {
                return false;
            }

            // Points off the line's infinite extension return false.
            if ((point - line.GetEndPoint(0)).CrossProduct(line.Direction).GetLength() > 1e-5)
            {
                return false;
            }


            return point.DistanceTo(line.GetEndPoint(0)) + point.DistanceTo(line.GetEndPoint(1)) > line.Length;
        }

        /// <summary>
        /// 点是否在直线上
        /// </summary>
        /// <param name="point"></param>
        /// <param name="line"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool PointOnLine(XYZ point, Autodesk.Revit.DB.Line line, double precision = 1e-5)
        {
            // Endpoint hits are tested here first because the helper below rejects endpoints.
            if (point.DistanceTo(line.GetEndPoint(0)) <= precision)
            {
                return true;
            }

            if (point.DistanceTo(line.GetEndPoint(1)) <= precision)
            {
                return true;
            }

            return PointOnLineButStartEndPoint(point, line, precision);
        }

        /// <summary>
        /// 判断点是否在线上，但不是线的端点
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool PointOnLineButStartEndPoint(XYZ point, Autodesk.Revit.DB.Line line, double precision = 1e-5)
        {
            // Endpoints are excluded: a point within precision of either end gives false.
            if (point.DistanceTo(line.GetEndPoint(0)) <= precision)
            {
                return false;
            }

            if (point.DistanceTo(line.GetEndPoint(1)) <= precision)
            {
                return false;
            }

            double a = line.GetEndPoint(1).X - line.GetEndPoint(0).X;
            double b = line.GetEndPoint(1).Y - line.GetEndPoint(0).Y;
            double c = line.GetEndPoint(1).Z - line.GetEndPoint(0).Z;

            // The cross product length equals the line length times the distance from the point to
            // the line, so comparing with precision * Length tests a distance of at most
            // precision. Example: length 10 and precision 1e-5 allow a cross length of 1e-4.
            XYZ cross = new XYZ(a, b, c).CrossProduct(point - line.GetEndPoint(0));
            if (cross.GetLength() > precision * line.Length)
            {
                return false;
            }

            // Betweenness is judged on the first axis the line spans by more than 0.1. Example:
            // start x 0, end x 10, point x 4 gives t 4, s 10, p -6, so the point lies inside.
            if (Math.Abs(a) > 0.1)
            {
                double s, t, p;
                s = a; t = point.X - line.GetEndPoint(0).X; p = point.X - line.GetEndPoint(1).X;

                return t * s > 0 && p * s < 0;
            }
            else if (Math.Abs(b) > 0.1)
            {
                double s, t, p;
                s = b; t = point.Y - line.GetEndPoint(0).Y; p = point.Y - line.GetEndPoint(1).Y;

                return t * s > 0 && p * s < 0;
            }
            else
            {
                double s, t, p;
                s = c; t = point.Z - line.GetEndPoint(0).Z; p = point.Z - line.GetEndPoint(1).Z;

                return t * s > 0 && p * s < 0;
            }
        }

        /// <summary>
        /// 判断两条直线是否平行
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool LinesIsParallel(Autodesk.Revit.DB.Line line1, Autodesk.Revit.DB.Line line2)
        {
            // Opposite directions also count as parallel; collinearity is not checked here.
            if (line1.Direction.IsAlmostEqualTo(line2.Direction))
            {
                return true;
            }

            if (line1.Direction.IsAlmostEqualTo(line2.Direction.Negate()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 点是否在圆弧上
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsPointOnArc(Autodesk.Revit.DB.Document doc, XYZ point, Autodesk.Revit.DB.Arc arc)
        {
            // doubleEqual uses PRECISION (1e-10), so the radius test is far stricter than the
            // one-millimetre tolerance passed on.
            double arcRediuo = arc.Radius;
            if (!point.DistanceTo(arc.Center).doubleEqual(arcRediuo))
            {
                return false;
            }

            // 1.0 / 304.8 is one millimetre expressed in feet.
            return IsPointAlmostOnArc(doc, point, arc, 1.0 / 304.8);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsPointAlmostOnArc(Autodesk.Revit.DB.Document doc, XYZ point, Autodesk.Revit.DB.Arc arc, double precision)
        {
            XYZ ptStart = arc.GetEndPoint(0);
            XYZ ptEnd = arc.GetEndPoint(1);
            XYZ ptCenter = arc.Center;

            // Direction between the point and the centre; a point at the centre gives a
            // zero-length line, which CreateBound rejects.
            XYZ xAxis = Autodesk.Revit.DB.Line.CreateBound(point, ptCenter).GetEndPoint(0) - Autodesk.Revit.DB.Line.CreateBound(point, ptCenter).GetEndPoint(1);
            XYZ yAxis = xAxis.CrossProduct(XYZ.BasisZ);

            double dYAngle = yAxis.LzAngelTo(XYZ.BasisX);

            if (dYAngle > Math.PI / 2)
            {
                xAxis = xAxis.Negate();
            }

            XYZ point0 = Autodesk.Revit.DB.Line.CreateBound(XYZ.Zero, XYZ.BasisX).GetEndPoint(1);
            XYZ point1 = Autodesk.Revit.DB.Line.CreateBound(XYZ.Zero, yAxis).GetEndPoint(1);

            Autodesk.Revit.DB.Plane plane = null;

            if (xAxis.IsAlmostEqualTo(XYZ.BasisX))
            {
                plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);

            }
            else if (xAxis.IsAlmostEqualTo(XYZ.BasisX.Negate()))
            {
                plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ.Negate(), XYZ.Zero);
            }
            else
            {
                plane = Plane.CreateByThreePoints(XYZ.Zero, point0, point1);
            }

            Autodesk.Revit.DB.Line lineToUseProject = Autodesk.Revit.DB.Line.CreateBound(ptCenter, point);

            XYZ lineStart = lineToUseProject.GetEndPoint(0);
            XYZ lineEnd = lineToUseProject.GetEndPoint(1);
            XYZ ptOrigin = lineStart - plane.Normal.DotProduct(lineStart - plane.Origin) * plane.Normal;
            XYZ ptFirst = lineEnd - plane.Normal.DotProduct(lineEnd - plane.Origin) * plane.Normal;

            // Both radii are flattened to Z = 0 before their angles are measured.
            Curve projectStartCurve = CreateNewCurveOnHorizontalPlane(doc, Autodesk.Revit.DB.Line.CreateBound(ptCenter, ptStart), 0);
            Curve projectEndCurve = CreateNewCurveOnHorizontalPlane(doc, Autodesk.Revit.DB.Line.CreateBound(ptCenter, ptEnd), 0);

            XYZ endPoint = (projectEndCurve.GetEndPoint(0) - projectEndCurve.GetEndPoint(1)).Normalize();

            // Angles are in degrees; the tests below allow 0.01 degree of slack and also try
            // values shifted by 360 to cover wrap-around.
            double dEndAngle = endPoint.LzAngelTo(yAxis) / Math.PI * 180;

            double dStartAngle = (projectStartCurve.GetEndPoint(0) - projectStartCurve.GetEndPoint(1)).LzAngelTo(ptFirst - ptOrigin) / Math.PI * 180;

            // Points farther than precision from the bounded arc are rejected.
            if (arc.Project(point).Distance > precision)
            {
                return false;
            }

            // 由于弧度是公差在检查阶段的时候，需要把公差转换一下吧
            if (dStartAngle <= (360 - dEndAngle) + 0.01 && dStartAngle >= -0.01)
            {
                return true;
            }
            else if (dStartAngle <= (360 - dEndAngle) + 0.01 && dStartAngle + 360.0 >= -0.01)
            {
                return true;
            }
            else if (dStartAngle - 360 <= (360 - dEndAngle) + 0.01 && dStartAngle + 360.0 >= -0.01)
            {
                return true;
            }
            else if (dStartAngle - 360 <= (360 - dEndAngle) + 0.01 && dStartAngle >= -0.01)
            {
                return true;
            }

            return false;
        }

        #region 修改
        /// <summary>
        /// 对曲线环进行反序
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="curveloop"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static CurveLoop ReverseCurveLoop(Document doc, CurveLoop curveloop)
        {
            // Only lines and arcs are supported; any other curve makes the whole call return null.
            List<Curve> curves = new List<Curve>();
            foreach (Curve curve in curveloop)
            {
                Curve reverseCurve;
                if (curve is Autodesk.Revit.DB.Line)
                {
                    reverseCurve = curve.CreateReversed();
                }
                else if (curve is Arc)
                {
                    XYZ center = (curve as Arc).Center;
                    XYZ ptStart = curve.GetEndPoint(1);
                    XYZ ptEnd = curve.GetEndPoint(0);

                    reverseCurve = CreateArc(doc, center, ptStart, ptEnd, (curve as Arc).Normal.Negate());
                }
                else
                    return null;
                curves.Insert(0, reverseCurve);
            }
            CurveLoop cvloop = CurveLoop.Create(curves);
            if (cvloop == null)
            {
                return null;
            }
            return cvloop;
        }

        /// <summary>
        /// 求两个曲线环相连形成的单一的曲线环
        /// </summary>
        /// <param name="curveLoop1"></param>
        /// <param name="curveLoop2"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static CurveLoop GetCombinationOf(CurveLoop curveLoop1, CurveLoop curveLoop2)
        {
            // Loops whose extruded footprints do not form one volume are never combined.
            if (!IsEnableCombinate(curveLoop1, curveLoop2))
            {
                return null;
            }

            // Counterclockwise loops are copied before flipping, so the caller's loops are never
            // modified; after this both run clockwise about +Z.
            if (curveLoop1.IsCounterclockwise(new XYZ(0, 0, 1)))
            {
                curveLoop1 = CurveLoop.CreateViaCopy(curveLoop1);
                curveLoop1.Flip();
            }

            if (curveLoop2.IsCounterclockwise(new XYZ(0, 0, 1)))
            {
                curveLoop2 = CurveLoop.CreateViaCopy(curveLoop2);
                curveLoop2.Flip();
            }

            CurveArray curveArray1 = ConvertFrom(curveLoop1);
            CurveArray curveArray2 = ConvertFrom(curveLoop2);

            CurveArray tempcurveArray = new CurveArray();
            // Each curve of the second loop that meets a curve of the first, by collinear overlap
            // or a shared endpoint within 0.0001, is collected once per matching curve.
            foreach (Curve curve1 in curveArray1)
            {
                foreach (Curve curve2 in curveArray2)
                {
                    // 直线直接判断是否平行
                    if (curve1 is Autodesk.Revit.DB.Line && curve2 is Autodesk.Revit.DB.Line)
                    {
                        if (LinesIsParallel(curve1 as Autodesk.Revit.DB.Line, curve2 as Autodesk.Revit.DB.Line))
                        {
                            if (PointOnLine(curve1.GetEndPoint(0), curve2 as Autodesk.Revit.DB.Line))
                            {
                                tempcurveArray.Append(curve2);
                                continue;
                            }
                            else if (PointOnLine(curve1.GetEndPoint(1), curve2 as Autodesk.Revit.DB.Line))
                            {
                                tempcurveArray.Append(curve2);
                                continue;
                            }
                        }
                    }

                    // 其他情况判断是否出现点重合的情况
                    if (curve1.GetEndPoint(0).DistanceTo(curve2.GetEndPoint(0)) <= 0.0001)
                    {
                        tempcurveArray.Append(curve2);
                    }
                    else if (curve1.GetEndPoint(0).DistanceTo(curve2.GetEndPoint(1)) <= 0.0001)
                    {
                        tempcurveArray.Append(curve2);
                    }
                    else if (curve1.GetEndPoint(1).DistanceTo(curve2.GetEndPoint(1)) <= 0.0001)
                    {
                        tempcurveArray.Append(curve2);
                    }
                    else if (curve1.GetEndPoint(1).DistanceTo(curve2.GetEndPoint(0)) <= 0.0001)
                    {
                        tempcurveArray.Append(curve2);
                    }
                }
            }

            // Collected curves are appended after the second loop's own curves, and
            // CurveLoop.Create receives them in that order.
            foreach (Curve curve in tempcurveArray)
            {
                curveArray2.Append(curve);
            }

            CurveLoop cvloop = CurveLoop.Create(curveArray2.Cast<Curve>().ToList());

            if (cvloop == null)
            {
                return null;
            }

            return cvloop;
        }

        /// <summary>
        /// 把曲线环转换为曲线数组
        /// </summary>
        /// <param name="curveLoop"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static CurveArray ConvertFrom(CurveLoop curveLoop)
        {
            // The loop's curve order is kept.
            CurveArray rtArray = new CurveArray();
            foreach (Curve curve in curveLoop)
            {
                rtArray.Append(curve);
            }
            return rtArray;
        }

        /// <summary>
        /// 能否合并两个曲线环
        /// </summary>
        /// <param name="curveLoop1"></param>
        /// <param name="curveLoop2"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsEnableCombinate(CurveLoop curveLoop1, CurveLoop curveLoop2)
        {
            IList<CurveLoop> curveLoopList1 = new List<CurveLoop> { curveLoop1 };
            IList<CurveLoop> curveLoopList2 = new List<CurveLoop> { curveLoop2 };
            // Each loop is extruded 0.1 along +Z and the solids are united; touching or
            // overlapping footprints give a single volume. Loops must be closed and planar for the
            // extrusion to succeed.
            Solid soli1 = GeometryCreationUtilities.CreateExtrusionGeometry(curveLoopList1, new XYZ(0, 0, 1), 0.1);
            Solid soli2 = GeometryCreationUtilities.CreateExtrusionGeometry(curveLoopList2, new XYZ(0, 0, 1), 0.1);
            Solid IntSolid = BooleanOperationsUtils.ExecuteBooleanOperation(soli1, soli2, BooleanOperationsType.Union);

            if (SolidUtils.SplitVolumes(IntSolid).Count == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取轴线的曲线
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="elem"></param>
        /// <param name="curveloop"></param>
        /// <param name="bJh">表示是否需要按轴号进行排序</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool GetGridExCurves(Document doc, Element elem, CurveLoop curveloop, bool bJh)
        {
            // Null elements and grids named "goupBorder" give false and add nothing.
            if (elem == null)
                return false;
            if (IsGridEx(elem))
            {
                return false;
            }
            // Multi-segment grids are expanded segment by segment; everything else is treated as a
            // Grid.
            MultiSegmentGrid multiGrid = elem as MultiSegmentGrid;
            if (multiGrid != null)
            {
                return GetMultiSegGridCurves(doc, multiGrid, curveloop, bJh);
            }

            Curve curve = null;
            // With bJh set, the curve is oriented from the lower to the higher crossing grid
            // label.
            if (bJh)//按轴号排序
            {
                curve = GetGridCurveOrderByJh(doc, (elem as Grid).Curve);
                if (null != curve)
                    curveloop.Append(curve);
            }
            else
                curveloop.Append((elem as Grid).Curve);
            return true;
        }
        /// <summary>
        /// 根据Grid编号获取对应曲线,j<k
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="grid"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Curve GetGridCurveOrderByJh(Document doc, Curve grid)
        {
            XYZ ptStart = grid.GetEndPoint(0);
            XYZ ptEnd = grid.GetEndPoint(1);
            List<Grid> allGrids = new FilteredElementCollector(doc).OfClass(typeof(Grid)).Cast<Grid>().ToList();
            // The grid crossing each end is one passing through that endpoint but not the other,
            // within 1e-5.
            Element elementStart = allGrids.FirstOrDefault(g => g.Curve.Distance(ptStart) <= 1e-5 && g.Curve.Distance(ptEnd) > 1e-5);
            Element elementEnd = allGrids.FirstOrDefault(g => g.Curve.Distance(ptEnd) <= 1e-5 && g.Curve.Distance(ptStart) > 1e-5);
            // If no crossing grid is found at either end, the curve comes back unchanged.
            if (elementStart == null || elementEnd == null)
                return grid;
            Parameter para = elementStart.get_Parameter(BuiltInParameter.DATUM_TEXT);
            Parameter para1 = elementEnd.get_Parameter(BuiltInParameter.DATUM_TEXT);
            // Number labels compare as numbers; any other label, such as a letter, compares as
            // text, so A comes before B.
            int nNodeJh, nNodeJh1;
            bool bNumber = int.TryParse(para.AsString(), out nNodeJh) & int.TryParse(para1.AsString(), out nNodeJh1);
            Curve curve;
            // Example: start on grid 5 and end on grid 3 gives a reversed copy running from 3 to
            // 5; equal labels keep the original.
            if (bNumber ? nNodeJh > nNodeJh1 : string.CompareOrdinal(para.AsString(), para1.AsString()) > 0)
            {
                curve = grid.Clone().CreateReversed();
            }
            else
                curve = grid;
            return curve;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static CurveLoop GetMultiSegGridCurves(Document doc, MultiSegmentGrid multiGrid, bool bJh)
        {
            // The overload below always returns true, so a loop is always returned.
            CurveLoop curveloop = new CurveLoop();
            if (GetMultiSegGridCurves(doc, multiGrid, curveloop, bJh))
            {
                return curveloop;
            }
            return null;
        }
        /// <summary>
        /// 将多段轴线列表中的线添加到curveloop中
        /// </summary>
        /// <param name="multiGrid"></param>
        /// <param name="curveloop"></param>
        /// <param name="bJh">表示是否需要按轴号进行排序</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool GetMultiSegGridCurves(Document doc, MultiSegmentGrid multiGrid, CurveLoop curveloop, bool bJh)
        {
            // Segment curves are appended in GetGridIds order.
            IList<ElementId> grids = multiGrid.GetGridIds().ToList();
            foreach (ElementId item in grids)
            {
                Grid grid = doc.GetElement(item) as Grid;
                if (bJh)//按轴号排序
                {
                    Curve curve = GetGridCurveOrderByJh(doc, grid.Curve);

                    if (null != curve)
                        curveloop.Append(curve);
                }
                else
                    curveloop.Append(grid.Curve);
            }
            // For straight multi-segment grids, connecting lines between midpoints are inserted
            // where neighbouring segments are not parallel. At least two segments are needed,
            // since item 1 is read before the loop.
            if (multiGrid.IsCurved == false)
            {
                CurveArray curveArr = new CurveArray();
                foreach (Curve xCurve in curveloop)
                {
                    curveArr.Append(xCurve);
                }
                Curve newxCurve;
                XYZ point1;
                XYZ point2;
                XYZ point3;
                Autodesk.Revit.DB.Line newLine;
                point1 = curveArr.get_Item(0).GetEndPoint(0);
                point2 = curveArr.get_Item(0).GetEndPoint(1);
                point3 = curveArr.get_Item(1).GetEndPoint(0);

                Autodesk.Revit.DB.Line xLine1;
                Autodesk.Revit.DB.Line xLine2;
                XYZ midPoint1 = null;
                XYZ midPoint2 = (point2 + point3) / 2;
                XYZ prePoint;

                // Size is re-read on every pass because inserted lines make the array grow.
                for (int i = 0; (i + 1) < curveArr.Size; ++i)
                {
                    if (i == 0)
                    {
                        xLine2 = Autodesk.Revit.DB.Line.CreateBound(point1, point2);
                    }
                    else
                    {
                        xLine2 = Autodesk.Revit.DB.Line.CreateBound(midPoint1, midPoint2);
                    }

                    point3 = curveArr.get_Item(i + 1).GetEndPoint(1);

                    xLine1 = Autodesk.Revit.DB.Line.CreateBound(point3, point2);
                    if (xLine1.Direction.IsOnParallel(xLine2.Direction))
                    {
                        point2 = new XYZ(xLine1.GetEndPoint(0).X, xLine1.GetEndPoint(0).Y, xLine2.GetEndPoint(0).Z);
                        midPoint2 = (point2 + xLine1.GetEndPoint(1)) / 2;
                    }
                    else
                    {
                        midPoint2 = (point2 + point3) / 2;
                        if (i != 0)
                        {
                            xLine2.TryGetEndPoint(0, out prePoint);
                            xLine2.TryGetEndPoint(1, out point2);
                            midPoint2 = (point2 + prePoint) / 2;
                        }

                        newLine = Autodesk.Revit.DB.Line.CreateBound(midPoint1, midPoint2);
                        newxCurve = newLine as Curve;
                        curveArr.Insert(newxCurve, i + 1);
                    }
                    xLine2.TryGetEndPoint(0, out point1);
                    xLine2.TryGetEndPoint(1, out point2);
                    midPoint1 = (point1 + point2) / 2;
                    midPoint2 = (point2 + point3) / 2;
                }

                newLine = Autodesk.Revit.DB.Line.CreateBound(midPoint1, midPoint2);
                newxCurve = newLine as Curve;
                curveArr.Insert(newxCurve, curveArr.Size);

                // The caller's loop is cleared and refilled from the rebuilt array, which also
                // holds any curves the loop contained before the call.
                curveloop.Clear();

                foreach (Curve xCurve in curveArr)
                {
                    curveloop.Append(xCurve);
                }

            }

            return true;
        }

        /// <summary>
        /// 获取2根grid的交点，需要根据abCurveArray是否与另外两个曲线首尾相连来判断是否需要添加交点
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="grid1"></param>
        /// <param name="grid2"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetGridExIntersectPtsOf(Document doc, Element grid1, Element grid2)
        {
            // Curves are taken in their stored direction, not ordered by grid number.
            CurveLoop curveloop1 = new CurveLoop();
            CurveLoop curveloop2 = new CurveLoop();

            // A null element or a "goupBorder" grid on either side gives an empty list.
            if (!GetGridExCurves(doc, grid1, curveloop1, false))
                return new List<XYZ>();
            if (!GetGridExCurves(doc, grid2, curveloop2, false))
                return new List<XYZ>();

            List<XYZ> list1 = GetIntersectPointsOf(curveloop1, curveloop2);

            return list1;
        }

        /// <summary>
        /// 是否是goupBorder轴线
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsGridEx(Element elem)
        {
            if (elem == null)
                return false;
            Grid curGrid = elem as Grid;
            // The name comparison is exact and case-sensitive.
            if (curGrid != null && curGrid.Name == "goupBorder")
            {
                return true;
            }
            return false;
        }
        //获取两个曲线边界的交点
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetIntersectPointsOf(CurveLoop curveloop1, CurveLoop curveloop2)
        {
            List<XYZ> points = new List<XYZ>();
            Autodesk.Revit.DB.Line curLine;
            foreach (Curve curve1 in curveloop1)
            {
                // Only straight curves of the first loop are intersected; arcs there are skipped,
                // while the second loop may hold any curves.
                if (!(curve1 is Autodesk.Revit.DB.Line))
                    continue;
                curLine = curve1 as Autodesk.Revit.DB.Line;
                foreach (Curve curve2 in curveloop2)
                {
                    List<XYZ> xyzPts = GetCurveIntersections(curve1, curve2);
                    foreach (XYZ xyz in xyzPts)
                    {
                        if (null == xyz)
                            continue;
                        // Points are kept only if they lie on the first loop's line within 1e-5,
                        // endpoints included.
                        if ((LzGeometryTool.PointOnLine(xyz, curLine)) && (!points.Contains(xyz)))
                        {
                            points.Add(xyz);
                        }
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// 获取两条曲线的交点，交点多于三个时返回null
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curve2"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static XYZ[] GetIntersectionWithGrids(Curve curve1, Curve curve2)
        {
            // Returns null for no overlap, for an empty result, or as soon as a third point is
            // reached, so at most two points come back.
            SetComparisonResult setComparisonResult = curve1.Intersect(curve2);
            if (setComparisonResult == SetComparisonResult.Overlap)
            {
                IntersectionResultArray intersectionResultArray;
                curve1.Intersect(curve2, out intersectionResultArray);
                XYZ[] xyzArray = new XYZ[intersectionResultArray.Size];
                int i = 0;

                if (null != intersectionResultArray && intersectionResultArray.Size > 0)
                {
                    foreach (IntersectionResult intersectionResult in intersectionResultArray)
                    {
                        xyzArray[i] = intersectionResult.XYZPoint;
                        if (i > 1)
                            return null;
                        i = i + 1;
                    }
                    return xyzArray;
                }
            }
            return null;
        }

        /// <summary>
        /// 求交
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetCurveAndFaceIntersections(Curve curve, Face face)
        {
            // Cylindrical faces give an empty list and planar faces their points; any other face
            // type gives null, so callers must tell null from empty.
            List<XYZ> intersectionPoints = new List<XYZ>();
            if (face as CylindricalFace != null)
            {
                return intersectionPoints;
            }
            if (face as PlanarFace != null)
            {
                SetComparisonResult setComparisonResult = face.Intersect(curve);
                if (setComparisonResult == SetComparisonResult.Overlap)
                {
                    IntersectionResultArray intersectionResultArray;
                    face.Intersect(curve, out intersectionResultArray);

                    if (null != intersectionResultArray && intersectionResultArray.Size > 0)
                    {
                        foreach (IntersectionResult intersectionResult in intersectionResultArray)
                        {
                            intersectionPoints.Add(intersectionResult.XYZPoint);
                        }
                    }
                }
                return intersectionPoints;
            }
            return null;
        }

        /// <summary>
        /// 获得梁的面
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static FaceArray GetFaces(Element elem)
        {
            // Only beam or unknown-framing family instances are read; anything else gives null.
            if (elem as FamilyInstance != null)
            {
                StructuralType structType = (elem as FamilyInstance).StructuralType;
                if (structType == StructuralType.Beam || structType == StructuralType.UnknownFraming)
                {
                    // References are computed, no view is set and hidden objects are included, so
                    // faces come back regardless of any view's visibility.
                    Options geoOptions = new Options();
                    geoOptions.ComputeReferences = true;
                    geoOptions.View = null;
                    geoOptions.IncludeNonVisibleObjects = true;
                    GeometryElement geoElem = elem.get_Geometry(geoOptions);
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        Solid localsolid = null;
                        if (geoObj is Solid)
                        {
                            localsolid = geoObj as Solid;
                        }
                        if (geoObj is GeometryInstance)
                        {
                            GeometryInstance geoInstance = geoObj as GeometryInstance;
                            GeometryElement geoE = geoInstance.GetInstanceGeometry(geoInstance.Transform);
                            // Only the last solid inside a nested instance is kept.
                            foreach (GeometryObject item in geoE)
                            {
                                if (item is Solid)
                                {
                                    localsolid = item as Solid;
                                }
                            }
                        }
                        // Returns from inside the loop, so only the first top-level geometry
                        // object is examined.
                        return localsolid.Faces;
                    }

                }

                return null;
            }
            else
                return null;
        }
        #endregion
    }
}
