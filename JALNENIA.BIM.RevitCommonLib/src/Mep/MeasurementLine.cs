/*
 * Holds two Revit points as a fixed edge and reports the distance between them in millimetres.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 量取得到的一条边。
    /// </summary>
    public class MeasurementLine
    {
        public MeasurementLine(XYZ start, XYZ end)
        {
            Start = start;
            End = end;
        }

        public XYZ Start { get; private set; }

        public XYZ End { get; private set; }

        /// <summary>
        /// 长度（毫米）
        /// </summary>
        public double Length
        {
            // DistanceTo works in feet, so two points 1 ft apart report 304.8.
            get { return Start.DistanceTo(End) * 304.8; }
        }
    }
}
