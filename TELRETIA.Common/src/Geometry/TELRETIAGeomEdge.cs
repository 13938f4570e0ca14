/*
 * Models a 2D segment from Start to End that can hold extra points along it. It keeps those points
 * free of near-duplicates through PointsAreAlmostEqual and can sort them so they run from Start
 * toward End. Other methods test points against the endpoints and the segment, build direction
 * vectors and offset points, and find crossings with other segments. Results built with
 * two-argument REXxyz constructors carry only x and y, so any z of the endpoints is not carried
 * into them.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Geometry
{
    internal class TELRETIAGeomEdge
    {

        private REXxyz m_Start;
        public REXxyz Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }
        private REXxyz m_End;
        public REXxyz End
        {
            get { return m_End; }
            set { m_End = value; }
        }
        /// <summary>
        /// The setter lets callers replace the list, and callers can also edit it directly; only
        /// AddInternalPt rejects near-duplicate points.
        /// </summary>
        private List<REXxyz> m_InternalPoints;
        public List<REXxyz> InternalPoints
        {
            get { return m_InternalPoints; }
            set { m_InternalPoints = value; }
        }
        /// <summary>
        /// Both endpoints are default-constructed REXxyz values, so the edge has no meaningful
        /// geometry until Start and End are assigned.
        /// </summary>
        public TELRETIAGeomEdge()
        {
            InternalPoints = new List<REXxyz>();
            Start = new REXxyz();
            End = new REXxyz();
        }
        public TELRETIAGeomEdge(REXxyz in_start, REXxyz in_end)
        {
            Start = in_start;
            End = in_end;
            InternalPoints = new List<REXxyz>();
        }
        /// <summary>
        /// Each call scans the whole list, so adding n points costs O(n²) comparisons. When a
        /// matching point is found, nothing is added and the method returns false.
        /// </summary>
        public bool AddInternalPt(REXxyz in_pt)
        {
            if (!ContainsPoint(in_pt, InternalPoints))
            {
                InternalPoints.Add(in_pt);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The sort key follows the edge direction. Example: Start (0,0) and End (-5,0) give xd =
        /// -5, so points at x = -1 and x = -3 are sorted descending as -1 then -3, which runs from
        /// Start toward End. When |xd| &lt;= EpsilonLength the edge is treated as vertical and the
        /// sign of yd decides instead. The method does not check that the points lie on the edge.
        /// </summary>
        public void SortInternalPoints()
        {
            double xd = End.x - Start.x;
            double yd = End.y - Start.y;
            if (Math.Abs(xd) > TELRETIAGeometry.EpsilonLength)
            {
                if (xd > 0)
                {
                    InternalPoints.Sort(CompareLinePoints);
                }
                else
                {
                    InternalPoints.Sort(CompareLinePoints2);
                }
            }
            else
            {
                if (yd > 0)
                {
                    InternalPoints.Sort(CompareLinePoints);
                }
                else
                {
                    InternalPoints.Sort(CompareLinePoints2);
                }
            }
        }
        public bool ContainsInternalPoint(REXxyz in_pt)
        {
            return ContainsPoint(in_pt, InternalPoints);
        }
        /// <summary>
        /// Returns the position of the first tolerant match in list order, or -1 when none matches.
        /// </summary>
        public int GetIndexOfInternalPt(REXxyz in_pt)
        {
            int i = 0;
            foreach (REXxyz pt in InternalPoints)
            {
                if (TELRETIAGeometry.PointsAreAlmostEqual(pt.getDblArray(), in_pt.getDblArray()))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }
        public bool IsEndPoint(REXxyz in_pt)
        {
            if (TELRETIAGeometry.PointsAreAlmostEqual(End.getDblArray(), in_pt.getDblArray()))
            {
                return true;
            }
            return false;
        }
        public bool IsStartPoint(REXxyz in_pt)
        {
            if (TELRETIAGeometry.PointsAreAlmostEqual(Start.getDblArray(), in_pt.getDblArray()))
            {
                return true;
            }
            return false;
        }
        public bool IsPointOnEdge(REXxyz pt)
        {
            if (TELRETIAGeometry.IsPointOnLine(Start.getDblArray(), End.getDblArray(), pt.getDblArray()))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gives the un-normalised Start-to-End vector in x and y only.
        /// </summary>
        public REXxyz GetVector()
        {
            REXxyz tmp = new REXxyz(End.x - Start.x, End.y - Start.y);
            return tmp;
        }
        public REXxyz GetUnitVector()
        {
            double[] vect = TELRETIAGeometry.GetUnitVector(GetVector().getDblArray());
            return new REXxyz(vect[0], vect[1]);
        }
        /// <summary>
        /// Compares direction only: two parallel edges that point in opposite directions are not
        /// treated as the same.
        /// </summary>
        public bool IsSameUnitVector(TELRETIAGeomEdge in_ed)
        {
            return TELRETIAGeometry.PointsAreAlmostEqual(GetUnitVector().getDblArray(), in_ed.GetUnitVector().getDblArray());
        }
        /// <summary>
        /// When the test fails, CrossPoint is set to a default REXxyz rather than null, so callers
        /// must check the return value before using it.
        /// </summary>
        public bool IsLineCrossingMe(REXxyz argPt1, REXxyz argPt2, out REXxyz CrossPoint)
        {
            double[] Cross = new double[3];
            if (TELRETIAGeometry.IsIntersectionLine3D(Start.getDblArray(), End.getDblArray(), argPt1.getDblArray(), argPt2.getDblArray(), true, out Cross))
            {
                CrossPoint = new REXxyz(Cross[0], Cross[1]);
                return true;
            }
            else
            {
                CrossPoint = new REXxyz();
                return false;
            }
        }
        public bool IsLineCrossingMe(TELRETIAGeomEdge in_ed, out REXxyz CrossPoint)
        {
            // These locals hide this edge's Start and End properties and hold the other edge's
            // endpoints.
            REXxyz Start = in_ed.Start;
            REXxyz End = in_ed.End;
            return IsLineCrossingMe(Start, End, out CrossPoint);
        }
        /// <summary>
        /// Returns false when either endpoint of the other segment lies on this edge, so a segment
        /// that only touches or ends on the edge is not counted as crossing through it.
        /// </summary>
        public bool IsLineCrossThroughMe(REXxyz argPt1, REXxyz argPt2)
        {
            if (IsPointOnEdge(argPt1))
            {
                return false;
            }
            if (IsPointOnEdge(argPt2))
            {
                return false;
            }
            double[] Cross = new double[3];
            if (TELRETIAGeometry.IsIntersectionLine3D(End.getDblArray(), Start.getDblArray(), argPt1.getDblArray(), argPt2.getDblArray(), true, out Cross))
            {
                return true;
            }
            return false;
        }
        public bool IsLineCrossThroughMe(TELRETIAGeomEdge in_ed)
        {
            REXxyz tmpPt1 = in_ed.Start;
            REXxyz tmpPt2 = in_ed.End;
            return IsLineCrossThroughMe(tmpPt1, tmpPt2);
        }
        public REXxyz GetCenter()
        {
            return new REXxyz((Start.x + End.x) / 2.0, (Start.y + End.y) / 2.0);
        }
        /// <summary>
        /// Moves in_dx along the edge direction from Start when in_start is true, otherwise back
        /// from End. Example: Start (0,0), End (10,0), a unit vector of (1,0) and in_dx = 3 give
        /// (3,0) from Start, or (10-3, 0) = (7,0) from End.
        /// </summary>
        public REXxyz GetIntPoint(double in_dx, bool in_start)
        {
            REXxyz tmp = new REXxyz(End.x - Start.x, End.y - Start.y);
            double[] vect = TELRETIAGeometry.GetUnitVector(tmp.getDblArray());
            tmp.x = vect[0] * in_dx;
            tmp.y = vect[1] * in_dx;
            if (in_start)
            {
                tmp.x += Start.x;
                tmp.y += Start.y;
            }
            else
            {
                tmp.x = End.x - tmp.x;
                tmp.y = End.y - tmp.y;
            }
            return tmp;
        }
        /// <summary>
        /// Offsets pt by in_dx along the Start-to-End direction; a negative in_dx moves the
        /// opposite way. pt need not lie on the edge.
        /// </summary>
        public REXxyz GetIntPoint(double in_dx, REXxyz pt)
        {
            REXxyz tmp = new REXxyz(End.x - Start.x, End.y - Start.y);
            double[] vect = TELRETIAGeometry.GetUnitVector(tmp.getDblArray());
            tmp.x = vect[0] * in_dx;
            tmp.y = vect[1] * in_dx;
            tmp.x += pt.x;
            tmp.y += pt.y;

            return tmp;
        }
        public static bool ContainsPoint(REXxyz in_pt, List<REXxyz> in_list)
        {
            foreach (REXxyz itm in in_list)
            {
                if (TELRETIAGeometry.PointsAreAlmostEqual(itm.getDblArray(), in_pt.getDblArray()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks only the final element, so a caller can spot a repeat of the most recently
        /// appended point. An empty list gives false.
        /// </summary>
        public static bool ContainLastPoint(REXxyz in_pt, List<REXxyz> in_list)
        {
            if (in_list.Count > 0)
            {
                if (TELRETIAGeometry.PointsAreAlmostEqual(in_list[in_list.Count - 1].getDblArray(), in_pt.getDblArray()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sorts ascending by x; when two x values are within EpsilonLength of each other, y
        /// decides the order.
        /// </summary>
        private static int CompareLinePoints(REXxyz arg1, REXxyz arg2)
        {
            if (Math.Abs(arg1.x - arg2.x) < TELRETIAGeometry.EpsilonLength)
            {
                return arg1.y.CompareTo(arg2.y);
            }
            else
            {
                return arg1.x.CompareTo(arg2.x);
            }
        }
        /// <summary>
        /// Gives the same ordering as CompareLinePoints, but reversed.
        /// </summary>
        private static int CompareLinePoints2(REXxyz arg1, REXxyz arg2)
        {
            if (Math.Abs(arg1.x - arg2.x) < TELRETIAGeometry.EpsilonLength)
            {
                return -arg1.y.CompareTo(arg2.y);
            }
            else
            {
                return -arg1.x.CompareTo(arg2.x);
            }
        }
    }
}
