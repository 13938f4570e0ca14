/*
 * Builds the reference array for a dimension along a given line. It collects the grids that
 * overlap the line, every level in the document, and the horizontal edges of one wall that lie
 * close to the line. It then passes them to MarkHelper.GetRefByEdgeAndGrid, which sorts them in
 * vertical mode. The line, points and document are stored by the constructor and read by
 * GetRefArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    public class NoRelationMark
    {
        /// <summary>
        /// An edge is kept only when its midpoint lies closer to m_line than this distance.
        /// </summary>
        const double LENGTH=0.03280839895013123;
        Line m_line;
        List<XYZ> m_points;
        Document m_doc;
        public NoRelationMark(Line line, List<XYZ> points, Document doc)
        {
            this.m_line = line;
            this.m_points = points;
            this.m_doc = doc;
        }
        public ReferenceArray GetRefArray()
        {
            List<Grid> grids = m_line.GetVerticalGridsWithLine(m_doc);
            List<Level> levels = m_doc.GetElements(typeof(Level)).Cast<Level>().ToList();
            // Scores each point by its distance to its projection on the line plus its distance
            // from the line's start. Example: a point 3 along the line scores 0+3=3, while a point
            // 1 off the start scores 1+1=2 and is chosen. When m_points is empty the result is
            // null, but the wall lookup then finds nothing and returns before pickPoint is used.
            XYZ pickPoint = m_points.OrderBy(p => (m_line.Project(p).Distance + m_line.GetEndPoint(0).DistanceTo(p))).FirstOrDefault();
            // Picks the first wall with an insert whose bounding box holds any of the given
            // points; no such wall yields an empty reference array.
            Wall wall = m_doc.GetElements(typeof(Wall)).Cast<Wall>().Where(w => w.FindInserts(true, false, false, false).Where(e => m_points.Any(p => m_doc.GetElement(e).get_BoundingBox(null).Contains(p))).Any()).FirstOrDefault();
            if (wall == null) return new ReferenceArray();
            // Edges are read with ComputeReferences on, so each carries a Reference. Kept edges
            // are bound, run horizontally, and have their midpoint within LENGTH of m_line.
            // Sorting by distance to pickPoint only settles ties, because the later ordering is a
            // stable OrderBy.
            IEnumerable<Edge> edges = wall.GetGeometryEleEdge(m_line.Direction.CrossProduct(XYZ.BasisZ).Normalize(), m_doc, null, true).Where(edge => (edge.AsCurve().GetEndPoint(1) - edge.AsCurve().GetEndPoint(0)).Normalize().IsHorizontal() && m_line.Distance(edge.AsCurve().Evaluate(0.5, true)) < LENGTH && edge.AsCurve().IsBound).OrderBy(edge => edge.AsCurve().Project(pickPoint).Distance);
            // false selects vertical ordering, and wall.GetTransform() is stored on every level
            // and edge item.
            return MarkHelper.GetRefByEdgeAndGrid(edges.ToList(), grids, levels, false, wall.GetTransform());
        }
    }
}
