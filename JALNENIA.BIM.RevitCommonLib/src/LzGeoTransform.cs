/*
 * Tests whether a point lies in an element's axis-aligned model bounding box.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 点与图元的几何关系。
    /// </summary>
    public static class LzGeoTransform
    {
        /// <summary>
        /// 点是否落在图元的包围盒内（含边界）；点或图元为空时为否。
        /// </summary>
        public static bool IsPointInElement(UIDocument uidoc, XYZ point, ElementId id)
        {
            Element ele = uidoc.Document.GetElement(id);
            // Passing null asks for the model box. Elements without geometry give null and so
            // return false.
            BoundingBoxXYZ box = ele == null || point == null ? null : ele.get_BoundingBox(null);
            if (box == null)
            {
                return false;
            }
            // The tolerance is in internal units. For example, X = Max.X + 5e-10 still counts as
            // inside.
            const double tol = 1e-9;
            return point.X >= box.Min.X - tol && point.X <= box.Max.X + tol
                && point.Y >= box.Min.Y - tol && point.Y <= box.Max.Y + tol
                && point.Z >= box.Min.Z - tol && point.Z <= box.Max.Z + tol;
        }
    }
}
