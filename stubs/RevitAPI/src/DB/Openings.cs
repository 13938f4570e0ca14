// Part of the stand-in for Revit's API: openings cut in a host (Opening), made by Document.Create.NewOpening.
namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        internal Opening() { category = BuiltInCategory.OST_FloorOpening; }
        public CurveArray BoundaryCurves { get; } = new CurveArray();
    }
}
