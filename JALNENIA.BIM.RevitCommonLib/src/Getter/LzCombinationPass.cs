using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 匹配器的组装(You can really love nesting. All LzSelectionPass implement the interface ISelectionFilter. You can literally construct an arbitrarily complex logical expression with composite (composite -> composite -> other subfilter)filters (AND (OR (duct) (flex)) (category (mechanical)))) and then pass the outermost one into PickObject
    /// )
    /// </summary>
    public class LzCombinationPass : Autodesk.Revit.UI.Selection.ISelectionFilter
    {
        private Autodesk.Revit.UI.Selection.ISelectionFilter m_eleFilter;
        private Autodesk.Revit.UI.Selection.ISelectionFilter m_geoFilter;
        public LzCombinationPass(LzSelectionPass elementPass, LzSelectionPass4Geometry geometryPass)
        {
            this.m_eleFilter = elementPass;
            this.m_geoFilter = geometryPass;
        }

        /// <summary>
        /// Element tests go only to the element pass, and reference tests only to the geometry
        /// pass. A null pass throws on first use.
        /// </summary>
        public bool AllowElement(Element elem)
        {
            return this.m_eleFilter.AllowElement(elem);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return this.m_geoFilter.AllowReference(reference, position);
        }
    }
}
