/*
 * Keeps the UI document and opening type passed to the constructor in read-only fields, and does
 * nothing else with them.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class COpening
    {
        private readonly UIDocument m_uiDoc;
        private readonly OpeningType m_openingType;

        public COpening(UIDocument uiDoc, OpeningType openingType)
        {
            m_uiDoc     = uiDoc;
            m_openingType = openingType;

        }
    }
}
