// Part of the stand-in for Revit's API: railings, kept as their path (the model file's curve row) on a level.
namespace Autodesk.Revit.DB.Architecture
{
    public class Railing : Element
    {
        internal Railing() { category = BuiltInCategory.OST_StairsRailing; }
    }
}
