/*
 * An equality comparer that treats two curves as equal when their endpoints match within Revit's
 * tolerance, in either order. This suits Distinct or dictionary keys.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 曲线相等：端点相同（不论方向）
    /// </summary>
    public class CurveEqualityCompare : IEqualityComparer<Curve>
    {
        public bool Equals(Curve x, Curve y)
        {
            // Two nulls are equal; one null against a curve is not.
            if (x == null || y == null) return x == y;
            XYZ x0 = x.GetEndPoint(0), x1 = x.GetEndPoint(1), y0 = y.GetEndPoint(0), y1 = y.GetEndPoint(1);
            return (x0.IsAlmostEqualTo(y0) && x1.IsAlmostEqualTo(y1)) || (x0.IsAlmostEqualTo(y1) && x1.IsAlmostEqualTo(y0));
        }

        /// <summary>
        /// 由两端点中点求得，与方向无关
        /// </summary>
        public int GetHashCode(Curve obj)
        {
            XYZ mid = (obj.GetEndPoint(0) + obj.GetEndPoint(1)) / 2;
            // Rounding the midpoint to 3 decimals gives a curve and its reverse the same hash, as
            // Equals requires.
            return Math.Round(mid.X, 3).GetHashCode() ^ Math.Round(mid.Y, 3).GetHashCode() ^ Math.Round(mid.Z, 3).GetHashCode();
        }
    }
}
