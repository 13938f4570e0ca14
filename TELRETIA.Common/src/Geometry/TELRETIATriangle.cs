/*
 * Represents a 3D triangle whose plane normal and offset D are computed on first need and then
 * cached. TriangleIntersect chooses one of two paths. For coplanar triangles it tests containment
 * and then edge crossings. For non-parallel planes it first rejects when the other triangle lies
 * wholly on one side of this plane, then finds where the other triangle's edges meet this plane
 * and tests those points against this triangle. The class also offers segment-triangle
 * intersection, edge-plane intersection points and bounding-box accumulation.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Common.Revit.Geometry;

namespace TELRETIA.Common.Geometry
{
    internal class TELRETIATriangle
    {
        /// <summary>
        /// All three points must be set before any plane-based method runs, because the default
        /// constructor leaves the array entries null.
        /// </summary>
        public REXxyz[] Points { get; set; }
        /// <summary>
        /// A null Normal means it has not been computed yet. Because it is cached, changing Points
        /// after first use leaves a stale Normal and D.
        /// </summary>
        private REXxyz Normal;
        private double D;

        public TELRETIATriangle()
        {
            Points = new REXxyz[3];
        }

        public TELRETIATriangle(REXxyz pt1, REXxyz pt2, REXxyz pt3)
        {
            Points = new[] { pt1, pt2, pt3 };
        }

        /// <summary>
        /// The normal is (P0-P1)×(P2-P1), passed through GetUnitVector. Example: P0 (1,0,0), P1
        /// (0,0,0), P2 (0,1,0) give (1,0,0)×(0,1,0) = (0,0,1).
        /// </summary>
        private void SetNormal()
        {
            if (Normal == null)
            {
                Normal = Points[0].Subtract(Points[1]).CrossProduct(Points[2].Subtract(Points[1])).GetUnitVector();
                D = TELRETIAGeometry.GetD(Points[0], Normal);
            }
        }

        private bool IsPointOnPlane(REXxyz pt)
        {
            SetNormal();
            double t = GetPointOnPlaneResult(pt);

            return TELRETIAGeometry.IsEqual(t, 0);
        }

        /// <summary>
        /// Evaluates n·p + D. The result is zero for points on the plane, and its sign tells which
        /// side of the plane a point lies on.
        /// </summary>
        private double GetPointOnPlaneResult(REXxyz pt)
        {
            SetNormal();

            return Normal.x * pt.x + Normal.y * pt.y + Normal.z * pt.z + D;
        }

        /// <summary>
        /// Determines whether the planes of two triangles are parallel
        /// </summary>
        private bool IsOnThePlaneOfSameNormal(TELRETIATriangle tr)
        {
            // Only this triangle's normal is set here; tr.Normal must already be computed, which
            // TriangleIntersect ensures before calling. An absolute dot product of 1 also accepts
            // normals that point in opposite directions.
            SetNormal();
            if (TELRETIAGeometry.IsEqual(Math.Abs(tr.Normal.DotProduct(Normal)), 1))
            {
                return true;
            }
            return false;
        }

        public void Add2BoundingBox(BoundingBoxREXxyz boundBox)
        {
            for (int i = 0; i < 3; i++)
            {
                boundBox.AddPoint(Points[i]);
            }
        }

        public void AddToLocalBoundingBox(BoundingBoxREXxyz boundBox, TransformREXxyz trans)
        {
            for (int i = 0; i < 3; i++)
            {
                boundBox.AddPoint(TELRETIAGeometry.TransformSinglePt2Local(Points[i], trans));
            }
        }

        /// <summary>
        /// Planes that are parallel but not coplanar fall through to the final false.
        /// </summary>
        public bool TriangleIntersect(TELRETIATriangle triangle)
        {
            SetNormal();
            triangle.SetNormal();
            if (IsOnThePlaneOfSameNormal(triangle))
            {
                if (IsPointOnPlane(triangle.Points[0]))
                {
                    if (IsTriangleInTriangle(Points, triangle.Points))
                    {
                        return true;
                    }
                    return TrianglesEdgesIntersect(this, triangle);
                }
            }
            else
            {
                if (ArePointsOnTheSameSideOfPlane(triangle.Points))
                {
                    return false;
                }
                return TrianglesIntersect3D(this, triangle);
            }
            return false;
        }

        public bool LineIntersect(REXxyz pt1, REXxyz pt2, out REXxyz pt)
        {
            return IsLineIntersectsTriangle(this, pt1, pt2, out pt);
        }

        public List<REXxyz> GetIntersectionsWithPlane(REXxyz origin, REXxyz normal)
        {
            return GetIntersectionsWithPlane(this, origin, normal);
        }

        /// <summary>
        /// next wraps 2 to 0, so the edges tested are 0-1, 1-2 and 2-0.
        /// </summary>
        private static bool TrianglesEdgesIntersect(TELRETIATriangle triangle1, TELRETIATriangle triangle2)
        {
            for (int i = 0; i < 3; i++)
            {
                int next = (i == 2) ? 0 : i + 1;
                if (EdgeIntersectTriangle(triangle1, triangle2.Points[i], triangle2.Points[next]))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool EdgeIntersectTriangle(TELRETIATriangle triangle, REXxyz pt1, REXxyz pt2)
        {
            for (int i = 0; i < 3; i++)
            {
                REXxyz pt;
                int next = (i == 2) ? 0 : i + 1;
                if (TELRETIAGeometry.IsIntersectionLine3D(triangle.Points[i], triangle.Points[next], pt1, pt2, true, out pt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Zero points means triangle2 does not reach the plane. One point means it touches the
        /// plane at a single point, which must lie in triangle1. Two points bound the segment where
        /// triangle2 crosses the plane; it hits triangle1 if either end is inside or the segment
        /// crosses an edge. Any other count returns false.
        /// </summary>
        private static bool TrianglesIntersect3D(TELRETIATriangle triangle1, TELRETIATriangle triangle2)
        {
            var results = GetIntersectionsWithPlane(triangle2, triangle1.Points[0], triangle1.Normal);
            switch (results.Count)
            {
                case 0:
                    return false;
                case 1:
                    return IsPointInTriangle(results[0], triangle1.Points) > 0;
                case 2:
                    if (IsPointInTriangle(results[0], triangle1.Points) > 0)
                    {
                        return true;
                    }
                    else if (IsPointInTriangle(results[1], triangle1.Points) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return EdgeIntersectTriangle(triangle1, results[0], results[1]);
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// IntersectionFaceAndLine may return null or a point beyond the edge, so only points on
        /// the segment are kept. Near-duplicates are dropped, so a plane through a shared vertex
        /// yields one point, not two.
        /// </summary>
        private static List<REXxyz> GetIntersectionsWithPlane(TELRETIATriangle triangle, REXxyz origin, REXxyz normal)
        {
            var result = new List<REXxyz>();
            for (int i = 0; i < 3; i++)
            {
                REXxyz pt;
                int next = (i == 2) ? 0 : i + 1;
                pt = TELRETIAGeometry.IntersectionFaceAndLine(origin, normal, triangle.Points[i], triangle.Points[next]);
                if (pt != null && TELRETIAGeometry.IsPointOnLine(triangle.Points[i], triangle.Points[next], pt))
                {
                    if (!PointsContains(pt, result))
                    {
                        result.Add(pt);
                    }
                }
            }
            return result;
        }

        private static bool PointsContains(REXxyz point, List<REXxyz> points)
        {
            foreach (var pt in points)
            {
                if (TELRETIAGeometry.PointsAreAlmostEqual(pt, point))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A product &lt;= 0 means some point lies on the plane or on the other side from the
        /// first. Example: values 2, 3, -1 give 2·(-1) &lt; 0, so the result is false. If the first
        /// point lies on the plane, every product is 0 and the result is always false.
        /// </summary>
        private bool ArePointsOnTheSameSideOfPlane(REXxyz[] points)
        {
            double dpt1 = GetPointOnPlaneResult(points[0]);
            for (int i = 1; i < points.Length; i++)
            {
                double dpt2 = GetPointOnPlaneResult(points[i]);
                if (dpt1 * dpt2 <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests whether p1 and p2 lie on the same side of line a-b by comparing the two cross
        /// products with a dot product. Results that are zero or within 0.0001 of zero count as the
        /// same side, so boundary points count as inside.
        /// </summary>
        private static bool SameSide(REXxyz p1, REXxyz p2, REXxyz a, REXxyz b)
        {
            var cp1 = TELRETIAGeometry.CrossProduct((b - a), (p1 - a));
            var cp2 = TELRETIAGeometry.CrossProduct((b - a), (p2 - a));

            var result = TELRETIAGeometry.DotProduct(cp1, cp2);

            if (result >= 0 || TELRETIAGeometry.IsEqual(result, 0, 0.0001))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 1 or 0 rather than a bool so that IsTriangleInTriangle can sum the results. A
        /// point counts as inside when, for each edge, it lies on the same side as the opposite
        /// vertex.
        /// </summary>
        private static int IsPointInTriangle(REXxyz point, REXxyz[] triangle)
        {
            if (SameSide(point, triangle[0], triangle[1], triangle[2])
                && SameSide(point, triangle[1], triangle[0], triangle[2])
                && SameSide(point, triangle[2], triangle[0], triangle[1]))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns true only when all three vertices of one triangle lie in the other; the two
        /// counters are kept separately for each direction.
        /// </summary>
        private static bool IsTriangleInTriangle(REXxyz[] triangle1, REXxyz[] triangle2)
        {
            int result = 0;
            int result2 = 0;

            for (int i = 0; i < 3; i++)
            {
                result += IsPointInTriangle(triangle1[i], triangle2);
                if (result > 2)
                {
                    return true;
                }
                result2 += IsPointInTriangle(triangle2[i], triangle1);
                if (result2 > 2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// pt is the infinite line's hit on the plane. It is accepted only if it also lies within
        /// segment pt1-pt2 and inside the triangle. On a false result, pt may still hold a point or
        /// be null.
        /// </summary>
        private static bool IsLineIntersectsTriangle(TELRETIATriangle triangle, REXxyz pt1, REXxyz pt2, out REXxyz pt)
        {
            triangle.SetNormal();
            pt = TELRETIAGeometry.IntersectionFaceAndLine(triangle.Points[0], triangle.Normal, pt1, pt2);
            if (pt != null && TELRETIAGeometry.IsPointOnLine(pt1, pt2, pt) && IsPointInTriangle(pt, triangle.Points) == 1)
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return Points[0] + " | " + Points[1] + " | " + Points[2];
        }
    }
}
