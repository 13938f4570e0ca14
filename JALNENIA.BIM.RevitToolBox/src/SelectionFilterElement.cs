/*
 * A selection filter that accepts only elements whose category id equals the given built-in
 * category, and that accepts every reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 只允许选择某一类别的图元
    /// </summary>
    public class SelectionFilterElement : ISelectionFilter
    {
        private readonly BuiltInCategory m_category;

        public SelectionFilterElement(BuiltInCategory category)
        {
            m_category = category;
        }

        public bool AllowElement(Element elem)
        {
            // Elements without a category are refused. The enum value is compared as the category
            // id's integer.
            return elem.Category != null && elem.Category.Id.IntegerValue == (int)m_category;
        }

        /// <summary>
        /// 选择的是图元，参照不另作限制
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
