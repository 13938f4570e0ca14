using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 选择过滤：文档中的模型线
    /// </summary>
    public class ModelCurveSelectionFilter : ISelectionFilter
    {
        private readonly Document m_doc;

        public ModelCurveSelectionFilter(Document doc)
        {
            m_doc = doc;
        }

        public bool AllowElement(Element elem)
        {
            // Model curves from any other document are rejected.
            return elem is ModelCurve && elem.Document == m_doc;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // References are not filtered; AllowElement is the only restriction.
            return true;
        }
    }
}
