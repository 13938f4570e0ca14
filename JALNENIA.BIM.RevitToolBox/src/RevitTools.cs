/*
 * Looks up Revit elements by class, category and name, reads a parameter by its name, and writes a
 * parameter chosen by number through a fixed table. Each element lookup builds a new collector
 * over the whole document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// Revit 图元、类型与参数的查找和设置
    /// </summary>
    public static partial class RevitTools
    {
        /// <summary>
        /// 圆弧细分控制值：圆心角乘以它（1 为原弧）
        /// </summary>
        public static double dDistance = 1;

        /// <summary>
        /// 按序号设置的参数：7 为楼板自标高的高度偏移
        /// </summary>
        private static readonly Dictionary<int, BuiltInParameter> m_indexedParameters = new Dictionary<int, BuiltInParameter>
        {
            { 7, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM },
        };

        /// <summary>
        /// 文档中第一个 T 类的图元
        /// </summary>
        public static T GetElementType<T>(Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault();
        }

        /// <summary>
        /// 文档中类别为 category、名称为 name 的 T 类图元；没有时为 null
        /// </summary>
        public static T GetElementType<T, C>(Document doc, C category, string name) where T : Element
        {
            // The enum's underlying value, for example a BuiltInCategory, is compared with each
            // element's category id; elements without a category are skipped.
            int categoryId = Convert.ToInt32(category);
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>()
                .FirstOrDefault(e => e.Category != null && e.Category.Id.IntegerValue == categoryId && e.Name == name);
        }

        /// <summary>
        /// 图元名为 name 的参数
        /// </summary>
        public static Parameter GetParameters(Element element, string name)
        {
            return element.LookupParameter(name);
        }

        /// <summary>
        /// 设置图元按序号指定的参数（英尺）
        /// </summary>
        public static void Set(Element element, int index, double value)
        {
            // index must be a key of m_indexedParameters, or the lookup throws. Index 7 writes the
            // floor's height offset, with value given in Revit's internal feet.
            element.get_Parameter(m_indexedParameters[index]).Set(value);
        }
    }
}
