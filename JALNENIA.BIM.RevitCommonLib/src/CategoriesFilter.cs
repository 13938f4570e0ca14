/*
 * Collects element instances visible in the active view whose category is in a fixed list and
 * which are located by a point or a curve.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace LBase
{
    /// <summary>
    /// 按类别筛选当前视图中的构件（有定位点或定位线的模型构件）。
    /// </summary>
    public class CategoriesFilter
    {
        /// <summary>
        /// Only these built-in categories pass; adding one here widens the filter.
        /// </summary>
        readonly List<BuiltInCategory> _categories = new List<BuiltInCategory>
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Columns, BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_Doors, BuiltInCategory.OST_Windows,
            BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves
        };

        public IEnumerable<Element> GetElementsByCurView(Document doc)
        {
            // The category id is cast to BuiltInCategory, so user-defined categories never match.
            // Elements without a point or curve location, such as some hosted ones, are dropped.
            return new FilteredElementCollector(doc, doc.ActiveView.Id).WhereElementIsNotElementType().ToElements()
                .Where(e => e.Category != null && _categories.Contains((BuiltInCategory)e.Category.Id.IntegerValue)
                            && (e.Location is LocationPoint || e.Location is LocationCurve))
                .ToList();
        }
    }
}
