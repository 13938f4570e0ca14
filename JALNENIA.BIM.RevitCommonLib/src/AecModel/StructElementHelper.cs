/*
 * Reads location curves and MEP connectors of elements. GetLinkPunchHelpCurvePoint combines them:
 * it takes the punching element's midpoint from its first two connectors, or from its location
 * curve, and projects it onto the infinite line through the MEP curve.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace AecModel
{
    /// <summary>
    /// 构件定位与连接件
    /// </summary>
    public static class StructElementHelper
    {
        public static class GetLoc
        {
            /// <summary>
            /// 构件的定位曲线；没有时为null
            /// </summary>
            public static Curve GetCurve(Element element)
            {
                // Elements placed by a point, or with no location, give null just like a null
                // element.
                var location = element == null ? null : element.Location as LocationCurve;
                return location == null ? null : location.Curve;
            }

            /// <summary>
            /// 构件的端点连接件(管线两端)
            /// </summary>
            public static IList<Connector> GetReferenceConnectors(Element element)
            {
                var mepCurve = element as MEPCurve;
                // Non-MEPCurve elements give an empty list rather than null, so callers can test
                // Count directly.
                return mepCurve == null ? new List<Connector>() : mepCurve.ConnectorManager.Connectors.Cast<Connector>().ToList();
            }

            /// <summary>
            /// 穿孔辅助线的插入点：管线中心线上离穿孔构件中点最近的点
            /// </summary>
            public static XYZ GetLinkPunchHelpCurvePoint(MEPCurve mepCurve, Element punchElement)
            {
                var connectors = GetReferenceConnectors(punchElement);
                // With two or more connectors, it averages the first two origins. For example,
                // (0,0,0) and (10,0,0) give (5,0,0). Otherwise it uses the normalized midpoint of
                // the location curve.
                var middle = connectors.Count > 1 ? (connectors[0].Origin + connectors[1].Origin) / 2 : GetCurve(punchElement).Evaluate(0.5, true);
                // The cast requires the MEP curve's location curve to be a Line; an arc makes it
                // throw InvalidCastException.
                var line = (Line)GetCurve(mepCurve);
                // The unbound line lets the projected point fall beyond the pipe's end points.
                return Line.CreateUnbound(line.GetEndPoint(0), line.Direction).Project(middle).XYZPoint;
            }
        }

        public static class GetConnectors
        {
            /// <summary>
            /// 管线的第一个连接件；没有时为null
            /// </summary>
            public static Connector GetConnector(Element element)
            {
                // An element without connectors yields null here.
                return GetLoc.GetReferenceConnectors(element).FirstOrDefault();
            }
        }
    }
}
