// Part of the stand-in for Revit's API: floors, kept as their boundary (the model file's curve rows), level, offset and thickness.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Floor : Element
    {
        internal readonly List<Curve> boundary = new List<Curve>();

        internal Floor()
        {
            category = BuiltInCategory.OST_Floors;
            AddParameter("Thickness", BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM, StorageType.Double, 0.0);
            AddParameter("Height Offset From Level", BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, StorageType.Double, 0.0);
        }

        public FloorType FloorType => document.GetElement(GetTypeId()) as FloorType;

        /// <summary>The box round the boundary, from the top (level elevation plus offset) down by the thickness.</summary>
        internal BoundingBoxXYZ Box()
        {
            if (boundary.Count == 0) return null;
            var pts = boundary.SelectMany(c => c.Tessellate()).ToList();
            double top = ((document.GetElement(LevelId) as Level)?.Elevation ?? 0) + get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();
            return new BoundingBoxXYZ
            {
                Min = new XYZ(pts.Min(q => q.X), pts.Min(q => q.Y), top - get_Parameter(BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM).AsDouble()),
                Max = new XYZ(pts.Max(q => q.X), pts.Max(q => q.Y), top),
            };
        }

    }
}
