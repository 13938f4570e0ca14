/*
 * Filters a set of hit elements down to the ids of the other elements, optionally leaving out
 * those hidden in a view.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class UIDocumentHelper
    {
        /// <summary>
        /// 碰撞集合中除element本身以外的构件；includeHidden为false时不含在视图中隐藏的构件
        /// </summary>
        public static ICollection<ElementId> ElementsFromOneCategory(IEnumerable<Element> hitCollection, View view, Element element, bool includeHidden)
        {
            // Elements are compared by Id, so every entry of the source element is dropped, even a
            // repeated one.
            return hitCollection.Where(e => e.Id != element.Id && (includeHidden || !e.IsHidden(view))).Select(e => e.Id).ToList();
        }
    }
}
