using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 选择过滤：平面中的定位轴线
    /// </summary>
    public class ViewPlanBoundsFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Grid;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
