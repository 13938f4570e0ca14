using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 洞口与管道计算用的扩展方法
    /// </summary>
    public static class OpeningExtension
    {
        public static Outline ToOutline(this BoundingBoxXYZ box)
        {
            // Min and Max are used as they are; the box's Transform is not applied.
            return new Outline(box.Min, box.Max);
        }

        /// <summary>
        /// 点在范围内（含边界）
        /// </summary>
        public static bool Contains(this Outline outline, XYZ point)
        {
            // A tolerance of 0 means points on the boundary count as inside.
            return outline.Contains(point, 0);
        }

        public static FamilyInstance ToFamilyInstance(this Element element)
        {
            // Null for any element that is not a family instance.
            return element as FamilyInstance;
        }

        /// <summary>
        /// 定位点；线定位取中点
        /// </summary>
        public static XYZ ToXYZ(this Location location)
        {
            var point = location as LocationPoint;
            // 0.5 is the normalized parameter midpoint, which is the middle of a line or arc.
            return point != null ? point.Point : ((LocationCurve)location).Curve.Evaluate(0.5, true);
        }
    }
}
