// Part of the stand-in for Revit's API: the old selection set type (a set of elements).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class SelElementSet : ElementSet
    {
    }
}
