/*
 * Collects the placed elements of a category. Callers can use them in a view in place of elements
 * that cannot be picked.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 类别与图元的对应
    /// </summary>
    public static class IdCatesSetting
    {
        /// <summary>
        /// 该类别的图元（不含类型），供在视图中代替不可选的图元
        /// </summary>
        public static IEnumerable<ElementId> GuideElementIds(ElementId categoryId, Document doc)
        {
            // WhereElementIsNotElementType removes family and element types, so only instances are
            // returned. The sequence is empty when the category has none.
            return new FilteredElementCollector(doc).OfCategoryId(categoryId).WhereElementIsNotElementType().ToElementIds();
        }
    }
}
