// Part of the stand-in for Revit's API: reference planes, made by Document.Create.NewReferencePlane.
namespace Autodesk.Revit.DB
{
    public class ReferencePlane : Element
    {
        internal ReferencePlane() { category = BuiltInCategory.OST_CLines; }

        public XYZ BubbleEnd => ((LocationCurve)location).Curve.GetEndPoint(0);
        public XYZ FreeEnd => ((LocationCurve)location).Curve.GetEndPoint(1);
        internal XYZ CutVector { get; set; }
        public XYZ Normal => (FreeEnd - BubbleEnd).CrossProduct(CutVector).Normalize();
    }
}
