/*
 * Works on planar curve sets for drawing walls and floors in a Revit document. GetBoundSegments
 * flattens Line and Arc curves into 2D segments, turning arcs into chords. GetBoundCurves and
 * GetRvtCurve map such segments back to the Revit curve whose endpoints match at a given
 * elevation. CreateIneWall and CreateOutWall build one wall per curve with an explicit height,
 * both offsets and a structural usage, so the caller must have a transaction open.
 * CreateSegmentsForLineToFloor splits every curve where other curves cross it:
 * GetPointsOfCurveWithCurvesForLineToFloor collects and orders the break points, and
 * CreateSegmentsByPoints rebuilds lines or arcs between consecutive ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using JALNENIA.BIMPLAT.Core;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPLAT.GeometryMath2D;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Holds no fields, so each method works only on its arguments and GlobalPara.LenUnitRatio.
    /// </summary>
    public static class DrawWallManagent
    {
        /// <summary>
        /// 封闭形状
        /// </summary>
        /// <param name="pointIntSecList"></param>
        /// <returns>Ture:封闭 False:未封闭</returns>
        public static bool IsClosedShape(List<XYZ> pointIntSecList)
        {
            // Compares the first point with the last. Needs at least one point, or the index goes
            // out of range.
            return ! (pointIntSecList[0].IsAlmostEqualTo(pointIntSecList[pointIntSecList.Count - 1]) == false);
        }

        /// <summary>
        /// 获取边界的二维线段
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        public static List<CSegment2D> GetBoundSegments(List<Curve> curves)
        {
            // Lines are emitted first and arcs afterwards, so the result is grouped by curve kind
            // rather than kept in input order; curves that are neither Line nor Arc are dropped.
            List<CSegment2D> segments = new List<CSegment2D>();
            foreach (var curve in curves.Where(cv => cv is Line))
            {
                // Only X and Y are kept and Z is discarded, so the curves are treated as lying in
                // one horizontal plane.
                CSegment2D segment = new CSegment2D(new CPoint2D(curve.GetEndPoint(0).X, curve.GetEndPoint(0).Y), new CPoint2D(curve.GetEndPoint(1).X, curve.GetEndPoint(1).Y));
                segments.Add(segment);
            }

            foreach (var curve in curves.Where(cv => cv is Arc))
            {
                var tempCurve = curve as Autodesk.Revit.DB.Arc;
                var length = tempCurve.Length;
                // segStartP walks along the arc, and each chord starts where the previous one
                // ended.
                XYZ segStartP = tempCurve.GetEndPoint(0);

                // If Evaluate or segment creation throws, the rest of this arc is skipped, but the
                // chords already added for it stay in the list.
                try
                {
                    int divideNum = 0;
                    // Arcs become 0.2-unit chords, capped at 30. The remainder, including anything
                    // past 30 chords, is closed by one final chord to the arc end.
                    for (double segLength = 0.2; segLength <= length; segLength += 0.2)
                    {
                        if (divideNum >= 30)
                            break;

                        // Evaluate is normalised, so segLength / length maps the chord end to a
                        // fraction of the arc. An arc shorter than 0.2 gives a single chord.
                        var segEndP = tempCurve.Evaluate(segLength / length, true);
                        CSegment2D segment = new CSegment2D(new CPoint2D(segStartP.X, segStartP.Y), new CPoint2D(segEndP.X, segEndP.Y));

                        segStartP = segEndP;
                        segments.Add(segment);
                        divideNum++;
                    }

                    // Example: an arc of length 0.5 gives chords ending at lengths 0.2 and 0.4
                    // (parameters 0.4 and 0.8), and the closing chord then runs from 0.4 to the
                    // arc end.
                    XYZ arcEndP = tempCurve.GetEndPoint(1);
                    // The closing chord is skipped when the last chord already ends on the arc
                    // end, so no zero-length segment is added.
                    if (!segStartP.IsAlmostEqualTo(arcEndP))
                    {
                        segments.Add(new CSegment2D(new CPoint2D(segStartP.X, segStartP.Y), new CPoint2D(arcEndP.X, arcEndP.Y)));
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return segments;
        }

        /// <summary>
        /// 获取边界线
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="rvtCurves"></param>
        /// <param name="boundSegments"></param>
        /// <param name="z"></param>
        public static List<Curve> GetBoundCurves(Document doc, List<Curve> rvtCurves, List<CSegment2D> boundSegments, double z, double unit = 0.001)
        {
            // One entry per boundary segment, in segment order; an entry is null where no Revit
            // curve matched.
            List<Curve> boundCurves = new List<Curve>();

            boundSegments.ForEach(segment =>
            {
                boundCurves.Add(GetRvtCurve(doc, segment, rvtCurves, z, unit));
            });
            return boundCurves;
        }

        /// <summary>
        /// 获取匹配的Revit模型线
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="segment"></param>
        /// <param name="rvtCurves"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public static Curve GetRvtCurve(Document doc, CSegment2D segment, List<Curve> rvtCurves, double z, double unit = 0.001)
        {
            // Segment coordinates are multiplied by unit and divided by this ratio: with unit
            // 0.001, a coordinate of 1000 becomes 1 / LenUnitRatio.
            double meterFeetRatio = GlobalPara.LenUnitRatio;

            Curve boundCurve = null;
            try
            {
                XYZ p0 = new XYZ(segment.StartPoint.X * unit / meterFeetRatio, segment.StartPoint.Y * unit / meterFeetRatio, z);
                XYZ p1 = new XYZ(segment.EndPoint.X * unit / meterFeetRatio, segment.EndPoint.Y * unit / meterFeetRatio, z);

                // A Revit curve matches in either direction, within IsAlmostEqualTo's default
                // tolerance; when several match, the first in rvtCurves wins, and the returned
                // curve keeps its own direction.
                boundCurve = rvtCurves.Where(
                                    cv =>
                                            cv.GetEndPoint(0).IsAlmostEqualTo(p0) && cv.GetEndPoint(1).IsAlmostEqualTo(p1) ||
                                            cv.GetEndPoint(1).IsAlmostEqualTo(p0) && cv.GetEndPoint(0).IsAlmostEqualTo(p1))
                                    .First();
            }
            catch (Exception)
            {
                // First throws when nothing matches; that failure, like any other here, yields
                // null.
                return boundCurve;
            }

            return boundCurve;
        }

        /// <summary>
        /// 创建内侧墙
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="innerCurves"></param>
        /// <param name="wallType"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevel"></param>
        /// <param name="oldWalls"></param>
        /// <param name="height"></param>
        /// <param name="topOffset"></param>
        /// <param name="bottomOffset"></param>
        public static void CreateIneWall(Document doc, List<Curve> innerCurves, WallType wallType, Level bottomLevel, Level topLevel, List<Wall> oldWalls, double height, double bottomOffset, double topOffset, bool isIneStructuralWall)
        {
            // Each curve becomes a separate, unconnected wall of the given height, created
            // non-structural with zero location offset and no flip. Its structural usage is then
            // set to Bearing or Nonbearing from the flag.
            innerCurves.ForEach(curve =>
            {
                // The is-pattern skips a null result, so the parameter calls never run on a
                // missing wall.
                if( Wall.Create(doc, curve, wallType.Id, bottomLevel.Id, height.toFeet(), 0, false, false) is Wall wall)
                {
                    // Height and both offsets pass through toFeet before they reach the Revit API.
                    wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).Set(topOffset.toFeet());
                    wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(bottomOffset.toFeet());
                    wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_USAGE_PARAM).Set(
                        isIneStructuralWall ? (int) Autodesk.Revit.DB.Structure.StructuralWallUsage.Bearing : (int) Autodesk.Revit.DB.Structure.StructuralWallUsage.Nonbearing);
                     
                }
            });
        }

        /// <summary>
        /// 创建外侧墙
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="boundCurves"></param>
        /// <param name="wallType"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevel"></param>
        /// <param name="oldWalls"></param>
        /// <param name="height"></param>
        /// <param name="outBoardWidth"></param>
        /// <param name="topOffset"></param>
        /// <param name="bottomOffset"></param>
        /// <param name="isStructuralWall"></param>
        public static void CreateOutWall(Document doc, List<Curve> boundCurves, WallType wallType, Level bottomLevel, Level topLevel, List<Wall> oldWalls, double height, double outBoardWidth, double bottomOffset, double topOffset, bool isStructuralWall)
        {
            // Same steps as CreateIneWall: one wall per curve, and isStructuralWall picks Bearing
            // or Nonbearing usage.
            foreach (var curve in boundCurves)
            {
                Wall wall = Wall.Create(doc, curve, wallType.Id, bottomLevel.Id, height.toFeet(), 0, false, false);

                // A null wall is skipped so the parameter calls below never run on it.
                if (wall == null) continue;

                wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).Set(topOffset.toFeet());

                wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(bottomOffset.toFeet());

                wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_USAGE_PARAM).Set(
                    isStructuralWall ? (int)Autodesk.Revit.DB.Structure.StructuralWallUsage.Bearing : (int)Autodesk.Revit.DB.Structure.StructuralWallUsage.Nonbearing);
                
            }
        }

        /// <summary>
        /// 设置外侧墙的OutboardWidth参数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="newWall"></param>
        /// <param name="outWallOutBoardWidth"></param>
        public static void SetOutWallOutboardWidth(Document doc, Wall newWall, double outWallOutBoardWidth)
        {
        }

        /// <summary>
        /// 判断曲线上添加的墙是否已有墙
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="oldWalls"></param>
        /// <param name="curve"></param>
        /// <returns>Ture:有墙 False：没有墙</returns>
        public static bool IsHaveWall(Document doc, List<Wall> oldWalls, Curve curve)
        {
            // True when an old wall's location curve has the same start and end points as curve,
            // in the same direction; a wall drawn from curve's end to its start is not counted.
            return ! (oldWalls.Where(wall => (wall.Location as LocationCurve).Curve.GetEndPoint(0).IsAlmostEqualTo(curve.GetEndPoint(0)) && (wall.Location as LocationCurve).Curve.GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(1))).ToList().Count == 0);
        }

        /// <summary>
        /// 将路径线集合上点生成路径线段
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="curves"></param>
        /// <param name="addStartEndPoint"></param>
        /// <returns></returns>
        public static List<Curve> CreateSegmentsForLineToFloor(Document doc, List<Curve> curves, bool addStartEndPoint = false)
        {
            //构成新的路径线集合
            List<Curve> retCurves = new List<Curve>();

            // Every curve is split against the whole list, so a crossing of two curves breaks both
            // of them at the same point.
            foreach (var curve in curves)
            {
                // Break points come only from intersections, so a curve touched by fewer than two
                // points contributes no segments.
                List<XYZ> points = GetPointsOfCurveWithCurvesForLineToFloor(curve, curves);
                retCurves.AddRange(CreateSegmentsByPoints(doc, curve, points));
            }
            return retCurves;
        }

        /// <summary>
        /// 获取曲线的打断点
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="curves"></param>
        /// <returns></returns>
        public static List<XYZ> GetPointsOfCurveWithCurvesForLineToFloor(Curve curve, List<Curve> curves)
        {
            List<XYZ> pointIntSecList = new List<XYZ>();

            // The curve itself is skipped through Equals, so it is not intersected with itself.
            curves.Where(cv => !cv.Equals(curve)).ToList()
                .ForEach(
                    curve2 =>
                    {
                        IntersectionResultArray intersectionResultArray;
                        // Only the intersection points are used; the comparison result is ignored.
                        SetComparisonResult setComparisonResult = curve2.Intersect(curve, out intersectionResultArray);
                        if (intersectionResultArray != null)
                        {
                            pointIntSecList.AddRange(
                                intersectionResultArray.Cast<IntersectionResult>().Select(iR => iR.XYZPoint));
                        }
                    });

            //去除重复点
            Comparison<XYZ> pointComparision1 = (pA, pB) => pA.IsAlmostEqualTo(pB) ? 0 : (pA.X != pB.X ? pA.X.CompareTo(pB.X) : (pA.Y != pB.Y ? pA.Y.CompareTo(pB.Y) : pA.Z.CompareTo(pB.Z)));
            
            // The comparer returns 0 for almost-equal points, so the set keeps one point where
            // several curves meet at the same spot.
            SortedSet<XYZ> sortedSet = new SortedSet<XYZ>(pointIntSecList, Comparer<XYZ>.Create(pointComparision1));
            List<XYZ> points = sortedSet.ToList();

            //按照一定顺序排序
            XYZ startPoint = curve.GetEndPoint(0);
            // Points are ordered by straight-line distance from the curve start. Example: a line
            // from (0,0,0) to (10,0,0), crossed at x=7 and x=2, yields (2,0,0) then (7,0,0).
            IEnumerable<XYZ> pointArr = points.OrderBy(point => point.DistanceTo(startPoint));

            // The input list is cleared and reused as the return value.
            pointIntSecList.Clear();
            pointIntSecList.AddRange(pointArr);
            return pointIntSecList;
        }

        /// <summary>
        /// 获取断开点之后生成一组路径线
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="curve"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        public static List<Curve> CreateSegmentsByPoints(Document doc, Curve curve, List<XYZ> points)
        {
            List<Curve> retCurves = new List<Curve>();

            if (curve is Line)
            {
                // Consecutive points give one line each, so n points give n-1 lines, in the order
                // received.
                for (int i = 0; i < points.Count - 1; i++)
                {
                    Line newLine = Line.CreateBound(points[i], points[i + 1]);
                    retCurves.Add(newLine);
                }
            }
            else if (curve is Arc)
            {
                Arc arc = (Arc) curve;
                XYZ startPoint = arc.GetEndPoint(0);
                XYZ center = arc.Center;

                // Each point gets its angle from the arc start around the center, counterclockwise
                // about +Z, in degrees from 0 to 360.
                List<double> angleDegreeOfStartPointList = points.Select(
                    point =>
                    {
                        XYZ IncludedAnglePQO = startPoint - center;
                        XYZ IncludedAnglePQN = point - center;

                        Func<double, double> RadianTOAngleDegree = radian => (radian * 180 / Math.PI);

                        double IncludedAngle = RadianTOAngleDegree(IncludedAnglePQO.AngleTo(IncludedAnglePQN));

                        // AngleTo returns only 0 to 180 degrees. A negative Z on the cross product
                        // means the point lies clockwise, so the angle becomes 360 minus itself.
                        // Example: start direction (1,0,0) and point direction (0,-1,0) give 90
                        // from AngleTo, cross Z is -1, and the result is 270.
                        if (IncludedAnglePQO.CrossProduct(IncludedAnglePQN).Z < 0)
                        {
                            IncludedAngle = 360 - IncludedAngle;
                        }
                        return IncludedAngle;
                    }).ToList();

                // Exactly equal angles are kept only once.
                Dictionary<double, XYZ> dict = new Dictionary<double, XYZ>();
                for (int i = 0; i < angleDegreeOfStartPointList.Count; i++)
                {
                    if (!dict.ContainsKey(angleDegreeOfStartPointList[i]))
                    {
                        dict.Add(angleDegreeOfStartPointList[i], points[i]);
                    }
                }

                // Arcs are rebuilt in ascending angle order, not in the order the points arrived.
                List<double> angleDegreeList = dict.Keys.OrderBy(k => k).ToList();

                // The local frame has X toward the arc start and Y = Z × X, so angle 0 is the arc
                // start and angles grow counterclockwise seen from +Z, as computed above.
                XYZ xAxis = (startPoint - center).Normalize();
                XYZ yAxis = XYZ.BasisZ.CrossProduct(xAxis);
                for (int i = 0; i < angleDegreeList.Count - 1; i++)
                {
                    // Degrees are turned back into radians; each arc spans two consecutive angles
                    // on the original circle.
                    Arc arc2 = Arc.Create(center, arc.Radius, angleDegreeList[i]*2*Math.PI/360, angleDegreeList[i+1]*2*Math.PI/360, xAxis, yAxis);
                    retCurves.Add(arc2);
                }
            }

            // A curve that is neither Line nor Arc, or fewer than two points, gives an empty list.
            return retCurves;
        }
    }
}
