using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙的选择
    /// </summary>
    public class WallS
    {
        /// <summary>
        /// 只允许选择墙
        /// </summary>
        public class SelectionFilterWall : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                return elem is Wall;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return true;
            }
        }
    }
}
