/*
 * Holds the state for drawing a wall's elevation: the wall and its document, the curtain grid with
 * its U and V grid lines and mullion ids, the options form, collected curves, a wall curve and a
 * width. Two nested comparers let hash-based collections treat nearly equal points or matching
 * lines as duplicates.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙体画立面
    /// </summary>
    public class LzWallUnfold
    {
        const double mun = 1.9685039370078738;
        Wall m_wall;
        Document m_doc;
        CurtainGrid m_activeGrid;
        List<CurtainGridLine> m_uGridLines;
        List<CurtainGridLine> m_vGridLines;
        ICollection<ElementId> m_allMullionIds;
        WallUnfoldForm m_wallUnfoldForm;
        List<Curve> curveList;
        Curve wallCurve;
        double width;

        #region 
        private class RvtXYZEqualComparer : IEqualityComparer<XYZ>
        {
            public double m_unit;
            public RvtXYZEqualComparer(double unit = 0.001)
            {
                m_unit = unit;
            }
            bool IEqualityComparer<XYZ>.Equals(XYZ x, XYZ y)
            {
                // Points count as equal when their distance is at most m_unit (default 0.001), so
                // (0,0,0) and (0.0005,0,0) match.
                if (m_unit - x.DistanceTo(y) >= 0)
                    return true;
                else
                    return false;
            }
            int IEqualityComparer<XYZ>.GetHashCode(XYZ obj)
            {
                // Hashes the absolute coordinate sum, e.g. (1,2,3) gives the hash of 6.0.
                return Math.Abs(obj.X + obj.Y + obj.Z).GetHashCode();
            }
        }
        public class RvtCurveEqualComparer : IEqualityComparer<Curve>
        {
            public double m_unit;
            public RvtCurveEqualComparer(double unit = 0.00001)
            {
                m_unit = unit;
            }
            public bool Equals(Curve x, Curve y)
            {
                // Both curves are expected to be Line instances; the tolerance here is a fixed
                // 0.0001 on each coordinate.
                Line l1 = x as Line;
                Line l2 = y as Line;
                // Compares direction and both endpoints in order, so a line and its reverse are
                // not equal.
                if (Math.Abs(l1.Direction.X - l2.Direction.X) <= 0.0001 && Math.Abs(l1.Direction.Y - l2.Direction.Y) <= 0.0001 && Math.Abs(l1.Direction.Z - l2.Direction.Z) <= 0.0001 &&
            Math.Abs(l1.GetEndPoint(0).X - l2.GetEndPoint(0).X) <= 0.0001 && Math.Abs(l1.GetEndPoint(0).Y - l2.GetEndPoint(0).Y) <= 0.0001 && Math.Abs(l1.GetEndPoint(0).Z - l2.GetEndPoint(0).Z) <= 0.0001 &&
            Math.Abs(l1.GetEndPoint(1).X - l2.GetEndPoint(1).X) <= 0.0001 && Math.Abs(l1.GetEndPoint(1).Y - l2.GetEndPoint(1).Y) <= 0.0001 && Math.Abs(l1.GetEndPoint(1).Z - l2.GetEndPoint(1).Z) <= 0.0001)
                    return true;
                else
                    return false;
            }
            public int GetHashCode(Curve obj)
            {
                // Sums the six endpoint coordinates, so a line and its reverse hash alike even
                // though Equals tells them apart.
                return Math.Abs(obj.GetEndPoint(0).X + obj.GetEndPoint(1).X + obj.GetEndPoint(0).Y + obj.GetEndPoint(1).Y + obj.GetEndPoint(0).Z + obj.GetEndPoint(1).Z).GetHashCode();
            }
        }
        #endregion
    }
}
