/*
 * Reads an MEP curve's connector shape and its diameter, width and height once, at construction,
 * converting each size from feet to millimetres.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 管线截面尺寸(毫米)：圆形管为直径，矩形风管为宽和高
    /// </summary>
    public class MepCurveDimension
    {
        public MepCurveDimension(MEPCurve mepCurve)
        {
            var connector = AecModel.StructElementHelper.GetConnectors.GetConnector(mepCurve);
            // When no connector is found, the shape defaults to Round.
            Shape = connector == null ? ConnectorProfileType.Round : connector.Shape;
            // All three sizes are read whatever the shape, so callers choose between Diameter and
            // Width/Height by looking at Shape.
            Diameter = mepCurve.Diameter * 304.8;
            Width = mepCurve.Width * 304.8;
            Height = mepCurve.Height * 304.8;
        }

        public ConnectorProfileType Shape { get; private set; }

        public double Diameter { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }
    }
}
