/*
 * Lists the ways beams can be placed: from grid intersections, two grid points, all grids, one
 * grid line, a line, or a zone.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Transaction = Autodesk.Revit.DB.Transaction;
using Result = Autodesk.Revit.UI.Result;
using System.Windows.Forms;


namespace JALNENIA.BIM.RevitToolBox
{
    public enum InsertBeamMode
    {
        GridsOfIntersection,
        TwoPointOfGrid,
        OneAllGrid,
        OneLineOfGrid,
        Line,
        Zone
    }
}
