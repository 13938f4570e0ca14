/*
 * Keeps only the active Revit document and its UI wrapper, both fixed after construction.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    public class DeleteAxis
    {
        private readonly Document doc;

        private readonly UIDocument uiDoc;
    }
}
