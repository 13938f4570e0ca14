/*
 * Extends string. It returns the id of the first sheet whose name equals the string, or
 * InvalidElementId when no sheet matches.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图纸的查找
    /// </summary>
    public static class SheetExtension
    {
        /// <summary>
        /// 按名称查找图纸，找不到时返回InvalidElementId
        /// </summary>
        public static ElementId FindSheetIdByName(this string sheetName, Document doc)
        {
            // String == compares exactly, so "a1" does not match "A1".
            ViewSheet sheet = new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().FirstOrDefault(s => s.Name == sheetName);
            return sheet == null ? ElementId.InvalidElementId : sheet.Id;
        }
    }
}
