/*
 * Measures the shortest distance between one curve and a set of line segments. A meeting counts as
 * zero.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Open
{
    /// <summary>
    /// 线与线的相交与距离。
    /// </summary>
    public static class IntersectionOfLines
    {
        /// <summary>
        /// 曲线到一组线段（如矩形四边）的最短距离：相交为 0，否则取各端点到另一方的最近距离。
        /// </summary>
        public static double CalGeoDistance(Line[] lines, Curve curve)
        {
            double min = double.MaxValue;
            foreach (Line line in lines)
            {
                // When Intersect reports Overlap the two meet, so the result is 0 and no further
                // segments are checked.
                if (line.Intersect(curve) == SetComparisonResult.Overlap)
                    return 0;
                // Only endpoints are measured. For example, segment (0,0)-(10,0) and curve
                // (5,3)-(5,8) give 3, 8, about 5.83 and about 5.83, so 3. An empty array returns
                // double.MaxValue.
                double d = new[]
                {
                    line.Distance(curve.GetEndPoint(0)), line.Distance(curve.GetEndPoint(1)),
                    curve.Distance(line.GetEndPoint(0)), curve.Distance(line.GetEndPoint(1))
                }.Min();
                min = Math.Min(min, d);
            }
            return min;
        }
    }
}
