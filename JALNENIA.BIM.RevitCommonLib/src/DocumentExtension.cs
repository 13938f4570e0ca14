/*
 * Document helpers: a class-only element collector and a lookup of the solid drafting fill pattern
 * under either its Chinese or its English name.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace LBase
{
    /// <summary>
    /// 文档扩展方法。
    /// </summary>
    public static class DocumentExtension
    {
        /// <summary>
        /// 文档中类型为 T 的全部元素。
        /// </summary>
        public static IEnumerable<Element> Get<T>(this Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T));
        }

        /// <summary>
        /// 实体填充图案的 Id；文档中没有时为 InvalidElementId。
        /// </summary>
        public static ElementId GetFillPatternId(this Document doc)
        {
            // Tries the Chinese name first, then the English one, so a document using either name
            // resolves.
            var fill = FillPatternElement.GetFillPatternElementByName(doc, FillPatternTarget.Drafting, "<实体填充>")
                       ?? FillPatternElement.GetFillPatternElementByName(doc, FillPatternTarget.Drafting, "<Solid fill>");
            return fill == null ? ElementId.InvalidElementId : fill.Id;
        }
    }
}
