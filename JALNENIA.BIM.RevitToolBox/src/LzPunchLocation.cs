/*
 * Gives an element's point location, falling back to a curve's start point.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 管道、管件的定位点
    /// </summary>
    public static class LzPunchLocation
    {
        /// <summary>
        /// 管件取其定位点，管道取其起点
        /// </summary>
        public static XYZ GetXYZ1(Element element)
        {
            var point = element.Location as LocationPoint;
            // A location that is neither a point nor a curve fails here, whether by a cast error
            // or by a null reference.
            return point != null ? point.Point : ((LocationCurve)element.Location).Curve.GetEndPoint(0);
        }
    }
}
