/*
 * Collects document elements by class through one shared query, which the other helpers then sort
 * by name, narrow to one family, or limit to what is not hidden in the active view.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class DocumentElementsExtension
    {
        /// <summary>
        /// 是否有打开的文档
        /// </summary>
        public static bool IsPresent(this Document doc)
        {
            return doc != null;
        }

        /// <summary>
        /// 文档中类型为T的全部元素
        /// </summary>
        public static List<T> GetAllElements<T>(this Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// 文档中的全部轴网类型，按名称排序
        /// </summary>
        public static List<GridType> GetGridTypes(this Document doc)
        {
            // Ordinal sort compares character codes, so uppercase sorts before lowercase: "Z"
            // comes before "a".
            return doc.GetAllElements<GridType>().OrderBy(t => t.Name, System.StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// 名为familyName的族的全部族类型
        /// </summary>
        public static IEnumerable<FamilySymbol> GetAllFamilySymbol(this Document doc, string familyName)
        {
            // The family name must match exactly, case included; the filter is lazy and runs only
            // when the result is enumerated.
            return doc.GetAllElements<FamilySymbol>().Where(s => s.FamilyName == familyName);
        }

        /// <summary>
        /// 文档中类型为T的元素；onlyInActiveView为true时只取当前视图中没有隐藏的
        /// </summary>
        public static IEnumerable<T> VisableElements<T>(this Document doc, bool onlyInActiveView) where T : Element
        {
            var all = doc.GetAllElements<T>();
            // The filter is deferred, so doc.ActiveView is read per element when the result is
            // enumerated, not when this method returns.
            return onlyInActiveView ? all.Where(e => !e.IsHidden(doc.ActiveView)) : all;
        }
    }
}
