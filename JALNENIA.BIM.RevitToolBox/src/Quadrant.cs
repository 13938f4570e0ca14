/*
 * Names the four quadrants in order, first to fourth, taking values 0 to 3 by declaration order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.DB.Plumbing;
using Pipe = Autodesk.Revit.DB.Plumbing.Pipe;
using Autodesk.Revit.DB.Electrical;
using Application = Autodesk.Revit.ApplicationServices.Application;
namespace JALNENIA.BIM.RevitToolBox
{
    public enum Quadrant
    {
        Quadrant1st,
        Quadrant2nd,
        Quadrant3rd,
        Quadrant4th
    }
}
