/*
 * Chooses which openings a selection covers: doors and windows together, doors only, or windows
 * only.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Document = Autodesk.Revit.DB.Document;

namespace JALNENIA.BIM.RevitToolBox
{
    public enum DoorWinPlotSelectType
    {
        DoorWin,
        Door,
        Win
    }
}
