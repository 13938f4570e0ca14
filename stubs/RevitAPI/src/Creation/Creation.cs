// Part of the stand-in for Revit's API: the creation factories (app.Create, doc.Create).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application() { }
    }

    public class Document
    {
        readonly Autodesk.Revit.DB.Document doc;

        internal Document(Autodesk.Revit.DB.Document document) { doc = document; }

        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            var c = (DetailCurve)doc.Add(geometryCurve is Line ? new DetailLine() : new DetailCurve());
            c.OwnerViewId = view.Id;
            c.location = new LocationCurve(c, geometryCurve);
            return c;
        }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            var plane = sketchPlane.GetPlane();
            foreach (var p in geometryCurve.Tessellate())
                if (System.Math.Abs(p.Subtract(plane.Origin).DotProduct(plane.Normal)) > Curve.Tolerance)
                    throw new Exceptions.ArgumentException("Curve must be in the plane.");
            var c = (ModelCurve)doc.Add(geometryCurve is Line ? new ModelLine() : new ModelCurve());
            c.location = new LocationCurve(c, geometryCurve);
            return c;
        }
    }
}
