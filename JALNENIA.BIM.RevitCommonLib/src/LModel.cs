/*
 * Creates model lines. The caller must have an open transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace LBim.Core
{
    /// <summary>
    /// 模型元素的绘制。
    /// </summary>
    public static class LModel
    {
        /// <summary>
        /// 在过起点的水平面上画一条模型线；须在事务中调用。
        /// </summary>
        public static ModelCurve DrawLine(UIDocument uiDoc, XYZ startPoint, XYZ endPoint)
        {
            Document doc = uiDoc.Document;
            // The sketch plane is horizontal through the start point.
            var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, startPoint);
            // The end point is dropped to the start Z so the line lies in the sketch plane. For
            // example, (0,0,3) to (5,0,7) is drawn to (5,0,3).
            return doc.Create.NewModelCurve(Line.CreateBound(startPoint, new XYZ(endPoint.X, endPoint.Y, startPoint.Z)),
                SketchPlane.Create(doc, plane));
        }
    }
}
