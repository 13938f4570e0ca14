/*
 * Turns category ids into built-in category names and finds a tag point for an element from its
 * bounding box or location point.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 标记公用方法
    /// </summary>
    public static class CommandMarkStaticClass
    {
        /// <summary>
        /// 按类别整数 id 取对象类型名（内置类别名，如 OST_Walls）
        /// </summary>
        public static string GetObjNameByCategoryInt(int categoryId)
        {
            // An id that is not a BuiltInCategory value comes back as its number in text.
            return ((BuiltInCategory)categoryId).ToString();
        }

        /// <summary>
        /// 体量等图元的标记点：图元包围盒的中心，没有包围盒时为其定位点
        /// </summary>
        public static XYZ GetTagPointForMassElements(Element ele)
        {
            BoundingBoxXYZ box = ele.get_BoundingBox(null);
            // A null view asks for the model bounding box. The point is its centre; for example,
            // min (0,0,0) and max (4,2,6) give (2,1,3).
            if (box != null) return (box.Min + box.Max) / 2;
            LocationPoint lp = ele.Location as LocationPoint;
            return lp != null ? lp.Point : null;
        }
    }
}
