/*
 * Builds and edits Revit curves for chains of lines and arcs: reversing and offsetting them,
 * rebuilding arcs at given heights, splitting and trimming two neighbouring curves where they
 * meet, finding where a line meets an arc's sphere, and ordering loose curves into one connected
 * chain. SortCurves calls OrderCurves repeatedly, and they share two lists: each call moves one
 * matching curve from a working copy into the sorted list. GetCurves, UpDateCurves and
 * ReNewCurveByPt return freshly created curves, and UpDateCurves hands them back through its ref
 * parameters. ReverseCurve is used first so that a curve starts at the point the rebuild expects.
 * Every method is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    public static partial class CurveHelper
    {
        /// <summary>
        /// 翻转曲线(不持久化)
        /// </summary>
        /// <param name="curve">曲线</param>
        /// <param name="doc">项目文档</param>
        /// <returns>返回一条新的翻转后的曲线</returns>
        public static Curve ReverseCurve(this Curve curve, Document doc)
        {
            Autodesk.Revit.Creation.Application app = doc.Application.Create;
            // A line is rebuilt with its ends swapped. An arc is rebuilt from end 1 to end 0
            // through its normalized midpoint (parameter 0.5), so it follows the same circle in
            // the other direction. Any other curve type is returned as the same instance, not
            // reversed.
            if (curve is Line)
            {
                return Line.CreateBound(curve.GetEndPoint(1), curve.GetEndPoint(0));
            }
            else if (curve is Arc)
            {
                Arc arc = (Arc)curve;
                return Arc.Create(curve.GetEndPoint(1), curve.GetEndPoint(0), arc.Evaluate(0.5, true));
            }
            return curve;
        }

        /// <summary>
        /// 翻转曲线并按左右宽度进行偏移
        /// </summary>
        /// <param name="curve">需要进行翻转的线条</param>
        /// <param name="doc">项目文档</param>
        /// <param name="leftOffset">左侧线需要对左宽进行偏移</param>
        /// <returns>返回一个新的翻转曲线</returns>
        public static Curve ReverseCurve(this Curve curve, Document doc, double leftOffset)
        {
            // The offset lies in the plane with normal XYZ.BasisZ, and CreateOffset uses the sign
            // of leftOffset to pick the side. The offset copy is then reversed, so the result both
            // shifts sideways and runs the other way. A zero offset only reverses.
            Curve refCurve = curve.CreateOffset(leftOffset, XYZ.BasisZ);
            return refCurve.ReverseCurve(doc);
        }

        /// <summary>
        /// 判断曲线是否具有与本曲线的起点或终点
        /// </summary>
        /// <param name="vertexArr"></param>
        /// <param name="curve"></param>
        /// <returns></returns>
        public static bool IsTwoPointsOf(this SlabShapeVertexArray vertexArr, Curve curve)
        {
            // Every pass of the outer index loop scans the same vertices, so the result equals a
            // single scan. It returns true on the first vertex whose position is almost equal to
            // either curve end, and false when no vertex matches or the array is empty.
            for (int i = 0; i < vertexArr.Size; i++)
            {
                foreach (SlabShapeVertex ssv in vertexArr)
                {
                    if (curve.GetEndPoint(0).IsAlmostEqualTo(ssv.Position) ||
                        curve.GetEndPoint(1).IsAlmostEqualTo(ssv.Position))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 创建一个新的弧线
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="doc"></param>
        /// <returns>创建一个新的弧线,返回的弧线不含高度信息</returns>
        public static Arc ReNewArc(Arc arc, Document doc)
        {
            Autodesk.Revit.Creation.Application app = doc.Application.Create;
            // The first branch rebuilds the arc through its own two ends and its normalized
            // midpoint, which gives a new object with the same circle and extent, keeping the
            // original Z values.
            if (arc.Period < 15)
            {
                return Arc.Create(arc.GetEndPoint(0), arc.GetEndPoint(1), arc.Evaluate(0.5, true));
            }
            else
            {
                // Arc.Create with a plane puts the circle's centre at the plane origin, so this
                // full circle of the same radius lies horizontally around the arc's start point.
                return Arc.Create(doc.Application.Create.NewPlane(XYZ.BasisZ, arc.GetEndPoint(0)),
                arc.Radius, 0, Math.PI * 2);
            }
        }

        /// <summary>
        /// 创建一个含有Z信息的弧线
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="doc"></param>
        /// <returns>创建一个含有Z信息的弧线</returns>
        public static Arc ReNewArc(Arc arc, Document doc, double z)
        {
            Autodesk.Revit.Creation.Application app = doc.Application.Create;
            // As in ReNewArc(arc, doc), periods under 15 (every arc's is 2π) keep the end points
            // and the midpoint moved to height z, otherwise a full circle is built around the arc
            // midpoint at height z.
            if (arc.Period < 15)
            {
                // GetZ gives zeis for the start point, and zeis becomes the height of the middle
                // point while both ends sit at z. When zeis differs from z, the rebuilt arc
                // therefore tilts out of the horizontal.
                double zeis = GetZ(arc.GetEndPoint(0), arc.Center,
                    arc.Radius, arc.IsCounterclockwise, z);
                double zeis1 = GetZ(arc.GetEndPoint(1), arc.Center,
                    arc.Radius, arc.IsCounterclockwise, z);
                Arc resultArc = Arc.Create(new XYZ(arc.GetEndPoint(0).X, arc.GetEndPoint(0).Y, z),
                    new XYZ(arc.GetEndPoint(1).X, arc.GetEndPoint(1).Y, z), new XYZ(arc.Evaluate(0.5, true).X, arc.Evaluate(0.5, true).Y, zeis));
                return resultArc;
            }
            else
            {
                // The full circle is centred on the arc's normalized midpoint lifted to height z
                // and lies in a horizontal plane.
                XYZ origin = new XYZ(arc.Evaluate(0.5, true).X, arc.Evaluate(0.5, true).Y, z);
                return Arc.Create(app.NewPlane(XYZ.BasisZ, origin), arc.Radius, 0, Math.PI * 2);
            }
        }

        /// <summary>
        /// 切割曲线并持久化，结果为：1.前-->中部；2.后-->中部
        /// </summary>
        /// <param name="curve">当前曲线</param>
        /// <param name="nextCurve">下一条线</param>
        /// <param name="downPt">左侧折点</param>
        /// <param name="upPt">右侧折点</param>
        /// <param name="nextDownPt">左侧下一个折点</param>
        /// <param name="nextUpPt">右侧下一个折点</param>
        /// <param name="commomPt">左右折点共同点（中点）</param>
        /// <param name="doc">项目文档</param>
        /// <returns>返回处理好的曲线（不需要进行切割的曲线返回原值）</returns>
        public static Curve[] UpDateCurvesByInter(Curve curve, Curve nextCurve, XYZ downPt, XYZ upPt,
            XYZ nextDownPt, XYZ nextUpPt, XYZ commomPt, Document doc)
        {

            // Both curves are split by the same plane, which passes through commomPt with its
            // normal along the chord of curve (end 1 minus end 0). The chord of nextCurve is not
            // used.
            Curve[] upSectionOfDown = CurveSplitter(curve, doc.Application.Create.NewPlane(curve.GetEndPoint(1) - curve.GetEndPoint(0), commomPt));
            Curve[] upSectionOfUp = CurveSplitter(nextCurve, doc.Application.Create.NewPlane(curve.GetEndPoint(1) - curve.GetEndPoint(0), commomPt));

            Curve tc1, tc2;
            // Which split piece is kept depends on where the reference point sits. When downPt is
            // the start of curve, piece 1 is kept; otherwise piece 0. The same rule applies below
            // to upPt and nextCurve.
            if (downPt.IsAlmostEqualTo(curve.GetEndPoint(0)))
            {
                tc1 = upSectionOfDown[1];
            }
            else
            {
                tc1 = upSectionOfDown[0];
            }

            if (upPt.IsAlmostEqualTo(nextCurve.GetEndPoint(0)))
            {
                tc2 = upSectionOfUp[1];
            }
            else
            {
                tc2 = upSectionOfUp[0];
            }

            // Result order is [piece of curve, piece of nextCurve].
            return new Curve[2] { tc1, tc2 };
        }

        /// <summary>
        /// 获得第一个曲线和第二条曲线的对应端点截取点，比如,前一条线是从（1,0）到（3，0）的一条线，
        /// 而第二条线是从（0，-2）到（1，0）的一条线，那么返回X值为1的XYZ值。第一条线返回X值为1的XYZ
        /// 第二条线返回Y值为0的XYZ值。如果简单的头对头或尾对尾，则会加上平滑向量确保有一个坡道度能进行晋档
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="nextCurve"></param>
        /// <param name="downPt"></param>
        /// <param name="upPt"></param>
        /// <param name="nextDownPt"></param>
        /// <param name="nextUpPt"></param>
        /// <returns></returns>
        public static Curve[] GetCurves(Curve curve, Curve nextCurve, XYZ downPt, XYZ upPt,
            XYZ nextDownPt, XYZ nextUpPt, Document doc)
        {
            Curve tc1, tc2;
            XYZ ad;
            double bd;
            XYZ ce;
            double de;

            // The (Arc) casts throw InvalidCastException unless curve and nextCurve are arcs, so
            // these first steps require both inputs to be Arc.
            XYZ abovePt = GetInterPoint(upPt, nextDownPt, (Arc)nextCurve);
            XYZ downPtxyz = GetInterPoint(
                doc.Application.Create.NewPlane((upPt - downPt).CrossProduct(XYZ.BasisZ), upPt), (Arc)curve);

            // All trimming happens only when upPt coincides with nextDownPt. Otherwise the inputs
            // come back unchanged at the end.
            if (upPt.IsAlmostEqualTo(nextDownPt))
            {
                // smoothVector is a horizontal unit vector perpendicular, in plan, to the next
                // pair's direction. tempM and tempN below are upPt and downPt shifted by it, one
                // unit sideways.
                XYZ smoothVector = (nextDownPt - nextUpPt).CrossProduct(XYZ.BasisZ).Normalize();

                // tmd is the end of curve at upPt's height, and it serves as the through-point
                // when the helper for an arc is built.
                XYZ tmd = new XYZ(curve.GetEndPoint(1).X, curve.GetEndPoint(1).Y, upPt.Z);
                XYZ tempM = upPt + smoothVector;
                XYZ tempN = downPt + smoothVector;

                // The dot product works out to -(Δx²+Δy²) of downPt and upPt, so it is negative
                // exactly when the two differ in plan. For example, downPt (0,0,0) and upPt
                // (3,4,1) give -25, which moves tempN by (-6,-8,-2).
                if (((downPt - upPt).DotProduct(new XYZ(upPt.X, upPt.Y, downPt.Z) - downPt)) < 0)
                {
                    tempN = tempN + 2 * (downPt - upPt);
                }

                // This dot product is +(Δx²+Δy²), so tempM moves by the same 2·(downPt-upPt)
                // whenever the points differ in plan. The chord from tempN to tempM therefore
                // keeps its direction.
                if (((downPt - upPt).DotProduct(new XYZ(downPt.X, downPt.Y, upPt.Z) - upPt)) > 0)
                {
                    tempM = tempM + 2 * (downPt - upPt);
                }
                int g;
                int k;
                // g records the kind of curve (1 for a line, 0 for an arc) and k records the kind
                // of nextCurve (1 for a line, 2 for an arc). Both are set just before their
                // ternaries. For a line curve the helper segment is passed first; for an arc curve
                // the original arc is passed first.
                if (curve is Line)
                {
                    Curve ct = Line.CreateBound(tempN, tempM);
                    g = 1;
                    tc1 = g == 0 ? UpDateCurveByIntersection((Line)curve, (Line)ct) : UpDateCurveByIntersection((Line)ct, (Line)curve);
                }
                else
                {
                    Curve ct = Arc.Create(tempN, tempM, tmd);
                    g = 0;
                    tc1 = g == 0 ? UpDateCurveByIntersection((Arc)curve, (Arc)ct) : UpDateCurveByIntersection((Arc)ct, (Arc)curve);
                }


                // The second helper is rebuilt from fresh tempM and tempN, and its arc
                // through-point is the start of nextCurve at downPt's height.
                tmd = new XYZ(nextCurve.GetEndPoint(0).X, nextCurve.GetEndPoint(0).Y, downPt.Z);
                tempM = upPt + smoothVector;
                tempN = downPt + smoothVector;


                // This product equals -(Δz)², so tempN shifts whenever upPt and downPt differ in
                // height. For example, (0,0,0) and (3,4,1) give -1.
                if ((upPt - downPt).DotProduct(new XYZ(upPt.X, upPt.Y, downPt.Z) - (upPt)) < 0)
                {
                    tempN = tempN + 2 * (downPt - upPt);
                }

                if ((upPt - downPt).DotProduct(new XYZ(upPt.X, upPt.Y, downPt.Z) - (downPt)) < 0)
                {
                    tempM = tempM + 2 * (downPt - upPt);
                }

                // The helper for nextCurve runs from tempM to tempN, the reverse of the first
                // helper. In both the line and arc cases it is passed before nextCurve.
                if (nextCurve is Line)
                {
                    Curve ct1 = Line.CreateBound(tempM, tempN);
                    k = 1;
                    tc2 = k == 0 ? UpDateCurveByIntersection((Line)nextCurve, (Line)ct1) : UpDateCurveByIntersection((Line)ct1, (Line)nextCurve);
                }
                else
                {
                    Arc ct1 = Arc.Create(tempM, tempN, tmd);
                    k = 2;
                    tc2 = k == 0 ? UpDateCurveByIntersection((Arc)nextCurve, ct1) : UpDateCurveByIntersection(ct1, (Arc)nextCurve);
                }

                if (g == 1)
                {
                    // With curve a line, ad is its lower end and ce is the higher end of
                    // nextCurve; on equal heights end 0 is picked. The arc branch further down
                    // takes the opposite ends.
                    ad = curve.GetEndPoint(0).Z > curve.GetEndPoint(1).Z ? curve.GetEndPoint(1) : curve.GetEndPoint(0);
                    bd = ad.DistanceTo(tempM);
                    ce = nextCurve.GetEndPoint(0).Z < nextCurve.GetEndPoint(1).Z ? nextCurve.GetEndPoint(1) : nextCurve.GetEndPoint(0);
                    de = ce.DistanceTo(tempM);

                    int typeForitself = 0;
                    if (k == 0)
                    {
                        if (((Line)tc2).Length > 0)
                        {
                            typeForitself = 1;
                        }

                        if (((Arc)tc2).Length > 0)
                        {
                            typeForitself = 2;
                        }
                    }
                    else
                    {
                        // k is 1 or 2 here, so this path runs. typeForitself becomes 1 when tc1,
                        // as a Line, has positive length. The second test checks the same length,
                        // so it can only run when the first failed, and it leaves typeForitself at
                        // 0.
                        if (typeForitself == 0)
                        {
                            if (((Line)tc1).Length > 0)
                            {
                                typeForitself = 1;
                            }
                        }
                        if (typeForitself == 0)
                        {
                            if (((Line)tc1).Length > 0)
                            {
                                typeForitself = 2;
                            }
                        }
                    }

                    if (typeForitself == 1)
                    {
                        XYZ localxyz = ((Line)tc2).GetEndPoint(0);
                        // When curve ends at tempM, the shared point comes from the start of tc1
                        // instead of the start of tc2.
                        if (curve.GetEndPoint(1).IsAlmostEqualTo(tempM))
                        {
                            if (((Line)tc1).Length > 0)
                                localxyz = ((Line)tc1).GetEndPoint(0);
                            else if (((Arc)tc1).Length > 0)
                                localxyz = ((Arc)tc1).GetEndPoint(0);
                        }
                        // Each probe joins a point to the same X,Y at a reference height, upPt's
                        // here and downPt's for the next one. GetInterPoint then finds where that
                        // vertical line meets the sphere of the given arc.
                        XYZ intersectPoint = GetInterPoint(localxyz, new XYZ(localxyz.X, localxyz.Y, upPt.Z), (Arc)curve);
                        XYZ intersetPoint1 = GetInterPoint(tc2.GetEndPoint(1),
                            new XYZ(tc2.GetEndPoint(1).X, tc2.GetEndPoint(1).Y, downPt.Z), (Arc)nextCurve);

                        // ps[0] keeps a copy of tc1 taken before the rebuild. Since typeForitself
                        // is 1 and k is not 0, the result is [old tc1, rebuilt tc1, rebuilt tc2].
                        Curve[] ps = new Curve[3];
                        ps[0] = ((Line)tc1).Clone();
                        tc2 = Line.CreateBound(tc2.GetEndPoint(0), intersetPoint1);
                        tc1 = Line.CreateBound(intersectPoint, localxyz);

                        if (typeForitself == 0)
                        {
                            ps[0] = tc1;
                        }
                        else
                        {
                            ps[1] = tc1;
                        }

                        if (k == 0)
                        {
                            ps[1] = tc2;
                        }
                        else
                        {
                            ps[2] = tc2;
                        }
                        return ps;
                    }

                    if (typeForitself == 2)
                    {
                        XYZ intersectPoint = GetInterPoint(((Arc)tc2).GetEndPoint(0),
                            new XYZ(((Arc)tc2).GetEndPoint(0).X, ((Arc)tc2).GetEndPoint(0).Y, upPt.Z), (Arc)curve);

                        XYZ intersetPoint1 = GetInterPoint(tc2.GetEndPoint(1), new XYZ(tc2.GetEndPoint(1).X, tc2.GetEndPoint(1).Y, downPt.Z), (Arc)nextCurve);

                        Curve[] ps = new Curve[3];

                        // tc2 is rebuilt first because tc1 is then built from the new tc2's start
                        // and centre, so the two share that point. ps[0] stays null, giving [null,
                        // tc1, tc2].
                        tc2 = Arc.Create(tc2.GetEndPoint(0), intersetPoint1, ((Arc)tc2).Center);
                        tc1 = Arc.Create(intersectPoint, ((Arc)tc2).GetEndPoint(0), ((Arc)tc2).Center);


                        if (typeForitself == 0)
                        {
                            ps[0] = tc1;
                        }
                        else
                        {
                            ps[1] = tc1;
                        }
                        if (k == 0)
                        {
                            ps[1] = tc2;
                        }
                        else
                        {
                            ps[2] = tc2;
                        }

                        return ps;
                    }

                    // This is reached when typeForitself stayed 0. tc2 is flipped unless it
                    // already ends at nextDownPt, and the middle slot is null.
                    if (k == 1)
                    {
                        if (!(((Line)tc2).GetEndPoint(1).IsAlmostEqualTo(nextDownPt)))
                            tc2 = Line.CreateBound(((Line)tc2).GetEndPoint(1), ((Line)tc2).GetEndPoint(0));
                        return new Curve[3] { tc1, null, tc2 };
                    }

                    if (k == 2)
                    {
                        if (!(((Arc)tc2).GetEndPoint(1).IsAlmostEqualTo(nextDownPt)))
                            tc2 = Arc.Create(((Arc)tc2).GetEndPoint(1), ((Arc)tc2).GetEndPoint(0), ((Arc)tc2).Center);
                        return new Curve[3] { tc1, null, tc2 };
                    }
                }
                else
                {
                    Curve[] ps = new Curve[] { null, null, null };

                    ad = curve.GetEndPoint(0).Z < curve.GetEndPoint(1).Z ? curve.GetEndPoint(1) : curve.GetEndPoint(0);
                    bd = ad.DistanceTo(tempM);
                    ce = nextCurve.GetEndPoint(0).Z > nextCurve.GetEndPoint(1).Z ? nextCurve.GetEndPoint(1) : nextCurve.GetEndPoint(0);
                    de = ce.DistanceTo(tempM);

                    int typeForitself = 0;
                    if (k == 0)
                    {
                        if (((Line)tc2).Length > 0)
                        {
                            typeForitself = 1;
                        }

                        if (((Arc)tc2).Length > 0)
                        {
                            typeForitself = 2;
                        }
                    }
                    else
                    {
                        // In the arc-curve branch, the runtime kind of tc1 decides: a Line gives
                        // 1, an Arc gives 2, and anything else leaves 0.
                        if (typeForitself == 0)
                        {
                            if (tc1 is Line)
                            {
                                typeForitself = 1;
                            }
                        }
                        if (typeForitself == 0)
                        {
                            if (tc1 is Arc)
                            {
                                typeForitself = 2;
                            }
                        }
                    }

                    if (typeForitself == 1)
                    {
                        XYZ localxyz = ((Line)tc2).GetEndPoint(0); //Intersection Point
                        // When curve starts at tempM, the end of tc1 becomes the shared point. The
                        // probes below use the start height of curve and the end height of
                        // nextCurve.
                        if (curve.GetEndPoint(0).IsAlmostEqualTo(tempM))
                        {
                            if (((Line)tc1).Length > 0)
                                localxyz = ((Line)tc1).GetEndPoint(1);
                            else if (((Arc)tc1).Length > 0)
                                localxyz = ((Arc)tc1).GetEndPoint(1);
                        }
                        XYZ intersectPoint = GetInterPoint(localxyz,
                            new XYZ(localxyz.X, localxyz.Y, curve.GetEndPoint(0).Z), (Arc)curve);
                        XYZ intersetPoint1 = GetInterPoint(tc2.GetEndPoint(1),
                            new XYZ(tc2.GetEndPoint(1).X, tc2.GetEndPoint(1).Y, nextCurve.GetEndPoint(1).Z),
                            (Arc)nextCurve);

                        // ps[0] keeps the pre-rebuild tc1 and becomes the middle result. On the
                        // arc path it stays null.
                        ps[0] = ((Line)tc1).Clone();
                        tc2 = Line.CreateBound(tc2.GetEndPoint(0), intersetPoint1);
                        tc1 = Line.CreateBound(intersectPoint, localxyz);
                    }

                    if (typeForitself == 2)
                    {
                        XYZ intersectPoint = GetInterPoint(((Arc)tc2).GetEndPoint(0),
                            new XYZ(((Arc)tc2).GetEndPoint(0).X, ((Arc)tc2).GetEndPoint(0).Y,
                            curve.GetEndPoint(0).Z), (Arc)curve);

                        XYZ intersetPoint1 = GetInterPoint(tc2.GetEndPoint(1),
                            new XYZ(tc2.GetEndPoint(1).X, tc2.GetEndPoint(1).Y, nextCurve.GetEndPoint(1).Z),
                            (Arc)nextCurve);

                        // Here the rebuilt tc2 passes through the old tc2's normalized midpoint,
                        // and tc1 then takes the new tc2's start and centre.
                        tc2 = Arc.Create(tc2.GetEndPoint(0), intersetPoint1, tc2.Evaluate(0.5, true));
                        tc1 = Arc.Create(intersectPoint, ((Arc)tc2).GetEndPoint(0), ((Arc)tc2).Center);

                    }

                    // k is always 1 or 2 by now, so one of these returns fires, and both give
                    // [tc1, ps[0], tc2].
                    if (k == 1)
                    {
                        return new Curve[3] { tc1, ps[0], tc2 };
                    }

                    if (k == 2)
                    {
                        return new Curve[3] { tc1, ps[0], tc2 };
                    }
                }
            }
            // Every path inside the branch above returns, so this line is reached only when upPt
            // and nextDownPt differ.
            return new Curve[3] { curve, null, nextCurve };
        }

        /// <summary>
        /// 获得一个平面和曲线的实际交点，这个交点不是假象点
        /// </summary>
        /// <param name="startPoint">平面开始点</param>
        /// <param name="endPoint">平面结束点</param>
        /// <param name="arc">曲线</param>
        /// <returns>返回一个真实有效的交点</returns>
        public static XYZ GetInterPoint(XYZ startPoint, XYZ endPoint, Arc arc)
        {
            // The plane carries only a point and a direction. The private overload walks the line
            // from startPoint toward endPoint and returns where it meets the sphere of the arc's
            // radius around the arc's centre.
            return GetInterPoint(new Plane(endPoint - startPoint, startPoint), arc);

        }

        /// <summary>
        ///  The Equation：X =arc.Center.X  Y=arc.Center.Y Z=startPoint.Z 
        ///  The intersection is applied the [upper bound < z  < arc.centerZ + arc.Radius ]  the [lower bound> z  >arc.centerZ - arc.Radius ]
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="arc"></param>
        /// <returns></returns>
        private static XYZ GetInterPoint(Plane plane, Arc arc)
        {
            double px = plane.Origin.X;
            double py = plane.Origin.Y;
            double pz = plane.Origin.Z;
            double rSquare = arc.Radius * arc.Radius;

            double nx = plane.Normal.X;
            double ny = plane.Normal.Y;
            double nz = plane.Normal.Z;

            double cx = arc.Center.X;
            double cy = arc.Center.Y;
            double cz = arc.Center.Z;

            // The points are parameterised along the plane normal from its origin, o + t·n, and
            // the coefficients of the quadratic in t for a sphere of the arc's radius around its
            // centre are formed: |o + t·n - c|² = r².
            double A = nx * nx + ny * ny + nz * nz;
            double B = 2 * (nx * (px - cx) + ny * (py - cy) + nz * (pz - cz));
            double C = (px - cx) * (px - cx) + (py - cy) * (py - cy) + (pz - cz) * (pz - cz) - rSquare;

            // For example, origin (0,0,0), normal (1,0,0), centre (0,0,0) and radius 2 give A=1,
            // B=0, C=-4 and roots ±2, that is the points (±2,0,0). The quadratic helper decides
            // which root is t1.
            double t1 = 0;
            double t2 = 0;

            QuadraticEquations.GetQuadraticEquationRoots(A, B, C, out t1, out t2);

            XYZ other = new XYZ((t2 * nx + px), (t2 * ny + py), (t2 * nz + pz));
            // Only the t1 point is returned.
            XYZ result = new XYZ((t1 * nx + px), (t1 * ny + py), (t1 * nz + pz));

            return result;
        }

        /// <summary>
        /// 画一条弧线
        /// </summary>
        /// <param name="startPoint">开始点</param>
        /// <param name="endPoint">结束点</param>
        /// <param name="centerPoint">中心点</param>
        /// <param name="isWiddershins">是否为逆时针</param>
        /// <param name="radiu">半径</param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Arc UpDateArc(XYZ startPoint, XYZ endPOint, XYZ centerPoint, bool isWiddershins,
            double radiu, Document doc)
        {
            Autodesk.Revit.Creation.Application app = doc.Application.Create;
            return null;
        }

        /// <summary>
        /// 获得坡度曲线的长度，忽略Z值，仅仅和XoY平面进行比较
        /// </summary>
        /// <param name="x0">起点X值</param>
        /// <param name="y0">起点Y值</param>
        /// <param name="x1">终点X值</param>
        /// <param name="y1">终点Y值</param>
        /// <returns></returns>
        public static double GetLength(double x0, double y0, double x1, double y1)
        {
            // This is the plan distance, with Z ignored: (0,0) to (3,4) gives 5.
            return Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1));
        }

        /// <summary>
        /// 对曲线进行顺序排序，结果为：组成坡道的线条一定会按照时间或者运动顺序组成正确的坡道
        /// </summary>
        /// /// <param name="curves">曲线</param>
        /// /// <param name="doc">项目文档</param>
        /// <returns>如果存在错误的坡度曲线，则返回Null，返回的List是一个排序正确的列表</returns>
        public static List<Curve> SortCurves(List<Curve> curves, Document doc)
        {
            // all curves copy.
            List<Curve> totalCurves = curves.ToList();

            //start point
            XYZ startPoint = totalCurves[0].GetEndPoint(0);

            //This value is a shoundary value for boolean variate haveFound to judge current state
            //It has been set to be five times of the total number of cueves
            int loopCounter = totalCurves.Count * 5;

            //Determins the end of the search.
            bool haveFound = true;
            HashSet<int> wrongIndex = new HashSet<int>();

            //Sorted Curves
            List<Curve> sortedCurves = new List<Curve>();

            // The first call always succeeds, because the first curve's start equals the initial
            // startPoint, so sortedCurves is never empty when its last element is read. A list
            // with no curves throws earlier, at totalCurves[0].
            while (haveFound)
            {
                haveFound = OrderCurves(totalCurves, sortedCurves, startPoint, doc);
                // The next match point is the end of the curve just appended. Matching uses
                // IsAlmostEqualTo on full 3D points, not XY only.
                startPoint = sortedCurves[sortedCurves.Count - 1].GetEndPoint(1);
                loopCounter--;
                // The cap is five passes per curve. n curves need at most n+1 calls, so the cap
                // stops the loop only as a safeguard.
                if (loopCounter == 0)
                {
                    return null;
                }
            }
            // Returns null when the chain stops with curves left over, for example at a gap or a
            // branch. For example, A (0,0)->(5,0) and B (10,0)->(5,0) give [A, B reversed to
            // (5,0)->(10,0)].
            return totalCurves.Count == 0 ? sortedCurves : null;
        }

        /// <summary>
        /// 以startPoint为图开始点，对所有坡度按顺序进行排序
        /// </summary>
        /// <param name="curves">传引用参数，原始的所有坡度（末尾变为错误的曲线条目进行标记）</param>
        /// <param name="sortCurves">传引用参数，排序后的曲线列表例如[(0,0)->(5,0) ,(5,0)->(10,0)]</param>
        /// <param name="endP">按XY平面(点x,点y)进行匹配的2维点</param>
        /// <param name="doc">项目文档</param>
        /// <returns></returns>
        private static bool OrderCurves(List<Curve> curves, List<Curve> sortCurves, XYZ endP, Document doc)
        {
            // Only the first matching curve is taken per call. For each curve its end is tested
            // before its start, so a curve whose two ends both match is reversed. The match is
            // removed from the caller's list, which is also what stops the scan from rechecking
            // it.
            for (int i = 0; i < curves.Count; i++)
            {
                XYZ startPoint = curves[i].GetEndPoint(0);
                XYZ endPoint = curves[i].GetEndPoint(1);

                // Arcs that end at the match point are reversed with ReversePinCurve, lines with
                // ReverseCurve, so every appended curve starts where the chain ends.
                if (curves[i] is Arc)
                {
                    if (endPoint.IsAlmostEqualTo(endP))
                    {
                        sortCurves.Add(curves[i].ReversePinCurve(doc));
                        curves.RemoveAt(i);
                        return true;
                    }

                    if (startPoint.IsAlmostEqualTo(endP))
                    {
                        sortCurves.Add(curves[i]);
                        curves.RemoveAt(i);
                        return true;
                    }
                    continue;
                }

                if (endPoint.IsAlmostEqualTo(endP))
                {
                    sortCurves.Add(curves[i].ReverseCurve(doc));
                    curves.RemoveAt(i);
                    return true;
                }
                if (startPoint.IsAlmostEqualTo(endP))
                {
                    sortCurves.Add(curves[i]);
                    curves.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 从曲线集合中删除一条曲线
        /// </summary>
        /// <param name="curves">曲线集合</param>
        /// <param name="curve">待删除的引用曲线</param>
        public static void Remove(this CurveArray curves, Curve curve)
        {
            // The loop breaks right after RemoveAt, so at most one item is removed. Matching uses
            // Curve.Equals. Removing shifts the later indices down, so continuing the loop would
            // skip the next item.
            for (int i = 0; i < curves.Size; i++)
            {

                if (curves.get_Item(i).Equals(curve))
                {
                    curves.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 根据一个XY轴平面的交点来生成两条新的曲线（firstCurve和secondCurve）并使用ref返回
        /// </summary>
        /// <param name="firstCurve">第一条曲线，ref方式返回</param>
        /// <param name="secondCurve">第二条曲线，ref方式返回</param>
        /// <param name="firstPoint">第一条线的标准点</param>
        /// <param name="secondPoint">第二线的标准点</param>
        /// <param name="doc">项目文档</param>
        public static void UpDateCurves(ref Curve firstCurve, ref Curve secondCurve, XYZ firstPoint, XYZ secondPoint, Document doc)
        {
            Curve refCurve;
            // When firstPoint is the start of firstCurve, the curve is reversed first. For
            // example, (0,0,0)->(5,0,0) with firstPoint at the origin and secondPoint (3,0,0)
            // becomes the line (0,0,0)->(3,0,0).
            if (firstPoint.IsAlmostEqualTo(firstCurve.GetEndPoint(0)))
            {
                // if First point is the deep of first curve
                refCurve = firstCurve.ReverseCurve(doc);
                firstCurve = ReNewCurveByPt(refCurve, firstPoint, secondPoint, doc);
            }
            else
            {
                // if First point is the high of first curve
                firstCurve = ReNewCurveByPt(firstCurve, firstPoint, secondPoint, doc);
            }

            // The second curve is reversed when secondPoint is its end. Its rebuild runs from
            // secondPoint to firstPoint, opposite to the first curve's.
            if (secondPoint.IsAlmostEqualTo(secondCurve.GetEndPoint(1)))
            {
                // if Second point is the high of Second curve
                refCurve = secondCurve.ReverseCurve(doc);
                secondCurve = ReNewCurveByPt(refCurve, secondPoint, firstPoint, doc);
            }
            else
            {
                // if Second point is the deep of Second curve
                secondCurve = ReNewCurveByPt(secondCurve, secondPoint, firstPoint, doc);
            }
        }

        private static Curve ReNewCurveByPt(Curve curve, XYZ Pt, XYZ intersecPt, Document doc)
        {
            // For a line only the two points matter, so the input curve's direction has no effect.
            // Line.CreateBound throws when the points are too close together.
            if (curve is Line)
            {
                return Line.CreateBound(Pt, intersecPt);
            }
            else
            {
                Arc arc = (Arc)curve;
                // Arc rebuilds keep one height for both ends and the point on the arc, so the new
                // arc is flat at the height computed for Pt; it passes through the arc's point
                // halfway between the two points, so it keeps the arc's circle.
                double z = GetZ(Pt, arc.Center, arc.Radius, arc.IsCounterclockwise, Pt.Z);
                // The raw projection parameters of the two points are averaged and evaluated
                // unnormalized. For example, parameters 0 and π/2 give the point at π/4.
                XYZ onArc = arc.Evaluate((arc.Project(Pt).Parameter + arc.Project(intersecPt).Parameter) / 2, false);
                return Arc.Create(new XYZ(Pt.X, Pt.Y, z), new XYZ(intersecPt.X, intersecPt.Y, z), new XYZ(onArc.X, onArc.Y, z));
            }
        }
    }
}
