/*
 * Builds a bound line between two points and can also draw it as a model curve, which needs an
 * open transaction.
 */
using Autodesk.Revit.DB;

namespace AecModel.Creation
{
    public static class Doc
    {
        /// <summary>
        /// 两点之间的线；isModelLine为true时同时在文档中绘制模型线
        /// </summary>
        public static Line NewLine(Document doc, bool isModelLine, XYZ start, XYZ end)
        {
            var line = Line.CreateBound(start, end);
            if (isModelLine)
            {
                // Picks a helper axis that is not close to the line's direction, so the cross
                // product below never collapses to zero. The sketch plane through start then
                // contains the line.
                var other = System.Math.Abs(line.Direction.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
                var normal = line.Direction.CrossProduct(other).Normalize();
                doc.Create.NewModelCurve(line, SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(normal, start)));
            }

            return line;
        }
    }
}
