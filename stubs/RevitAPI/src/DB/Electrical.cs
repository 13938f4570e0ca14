// Part of the stand-in for Revit's API: conduits, MEP curves with a diameter.
namespace Autodesk.Revit.DB.Electrical
{
    public class Conduit : MEPCurve
    {
        internal Conduit()
        {
            category = BuiltInCategory.OST_Conduit;
            AddParameter("Diameter(Trade Size)", BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, StorageType.Double, 0.0);
        }

        public static Conduit Create(Document document, ElementId conduitTypeId, XYZ startPoint, XYZ endPoint, ElementId levelId) =>
            Create(document, new Conduit(), ElementId.InvalidElementId, conduitTypeId, levelId, startPoint, endPoint);
    }
}
