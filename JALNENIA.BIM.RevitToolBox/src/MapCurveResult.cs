/*
 * An immutable pair of an element and its curve. Both values are fixed at construction.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图元与其定位曲线（没有曲线时为null）
    /// </summary>
    public class MapCurveResult
    {
        public MapCurveResult(Element originElem, Curve curve)
        {
            // No values are checked here. A null curve is accepted as described in the class
            // summary.
            OriginElem = originElem;
            Curve = curve;
        }

        public Element OriginElem { get; private set; }

        public Curve Curve { get; private set; }
    }
}
