/*
 * Collects category-wide parameters for building column lists.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static partial class IxreZoUtils
    {
        /// <summary>
        /// 类别中各构件的参数，同名的只取一个。
        /// </summary>
        public static List<Parameter> GetElementParametersById(Document doc, ElementId categoryId)
        {
            var result = new List<Parameter>();
            foreach (Element e in new FilteredElementCollector(doc).OfCategoryId(categoryId).WhereElementIsNotElementType())
            {
                foreach (Parameter p in e.Parameters)
                {
                    // Dedupes by definition name, so each kept Parameter object belongs to the
                    // first instance that had that name.
                    if (!result.Any(r => r.Definition.Name == p.Definition.Name)) result.Add(p);
                }
            }
            return result;
        }
    }
}
