using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 公用过滤器
    /// </summary>
    class CommonFilter
    {
        /// <summary>
        /// 通过类别来过过滤元素
        /// </summary>
        /// <param name="doc">doc文档</param>
        /// <param name="builtInCategory">类别名称</param>
        /// <returns></returns>
        public static IEnumerable<Element> GetElement(Document doc,BuiltInCategory builtInCategory) => (from Element element2 in new FilteredElementCollector(doc).WhereElementIsNotElementType()
                                                                                                        where element2.Category != null && element2.Category.Id.IntegerValue == (int)builtInCategory
                                                                                                        select element2).Distinct();
    }
}
