/*
 * Returns the first intersection point LzGeometryTool reports for two curves, or null when it
 * reports none; any further crossings are dropped.
 */
using System.Linq;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib.Tool;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 几何求交
    /// </summary>
    public static class GeomUtil
    {
        /// <summary>
        /// 两曲线的交点；不相交时为null
        /// </summary>
        public static XYZ IsCurveAndCurveIntersectionPoint(Curve curve1, Curve curve2)
        {
            return LzGeometryTool.GetCurveIntersections(curve1, curve2).FirstOrDefault();
        }
    }
}
