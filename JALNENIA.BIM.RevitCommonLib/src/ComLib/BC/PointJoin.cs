/*
 * Holds points parsed from text. Converted to XYZ, it gives their centroid; Build draws a detail
 * line from the first to the last point in the active view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ComLib.BC
{
    /// <summary>
    /// 由文字解析出的一组点：作为点使用时为它们的中心，Build 时在当前视图中画出首尾点的连线。
    /// </summary>
    public class PointJoin
    {
        readonly List<XYZ> points;

        public PointJoin(IEnumerable<XYZ> points)
        {
            // Nulls are removed and the list is built once, so later reads see a fixed set.
            this.points = points.Where(p => p != null).ToList();
        }

        /// <summary>
        /// 点的中心；没有点时为 null。
        /// </summary>
        public static implicit operator XYZ(PointJoin join)
        {
            if (join.points.Count == 0)
                return null;
            // Arithmetic mean per axis. For example, (0,0,0) and (2,4,0) give (1,2,0). Middle
            // points affect only this centre, not Build.
            return new XYZ(join.points.Average(p => p.X), join.points.Average(p => p.Y), join.points.Average(p => p.Z));
        }

        /// <summary>
        /// 画出首尾点的连线（详图线），需在事务中调用；不足两个不同点时返回无效 Id。
        /// </summary>
        public ElementId Build(Document doc)
        {
            // Fewer than two points, or coinciding end points, cannot form a bound line, so the
            // invalid id is returned instead.
            if (points.Count < 2 || points[0].IsAlmostEqualTo(points[points.Count - 1]))
                return ElementId.InvalidElementId;
            return doc.Create.NewDetailCurve(doc.ActiveView, Line.CreateBound(points[0], points[points.Count - 1])).Id;
        }
    }
}
