/*
 * Class that keeps a read-only UI document, a Revit document, an error message string and an
 * integer error type as private state.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Windows;
using Autodesk.Revit.DB.Events;

namespace JALNENIA.BIM.RevitToolBox
{
    public class LZColumnCutWall
    {
        private readonly UIDocument m_uiDoc;
        private Document m_doc;
        private string m_errorMessage;
        private int m_errorType;
    }
}
