// Part of the stand-in for Revit's API: floors, made from a closed profile of curves on a level.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Floor : Element
    {
        internal Floor()
        {
            category = BuiltInCategory.OST_Floors;
            AddParameter("Height Offset From Level", BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, StorageType.Double, 0.0);
            AddParameter("Structural", BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL, StorageType.Integer, 0);
        }

        /// <summary>Stand-in: the profile the floor was made from.</summary>
        public IList<Curve> Profile { get; internal set; } = new List<Curve>();

        public FloorType FloorType => document.GetElement(GetTypeId()) as FloorType;

        /// <summary>A floor of the profile, of the type (the document's first floor type when null), on the level.</summary>
        internal static Floor Create(Document doc, CurveArray profile, FloorType floorType, Level level, bool structural)
        {
            doc.CheckModifiable();
            floorType = floorType ?? doc.AllElements.OfType<FloorType>().FirstOrDefault();
            if (floorType == null) throw new Exceptions.ArgumentException("The document has no floor type.");
            List<Curve> curves = profile.Cast<Curve>().ToList();
            if (curves.Count < 2 || !Closed(curves)) throw new Exceptions.ArgumentException("The input curves do not form a closed loop.");
            var floor = (Floor)doc.Add(new Floor());
            floor.Profile = curves;
            floor.SetTypeId(floorType.Id);
            floor.LevelId = (level ?? doc.ActiveView?.GenLevel)?.Id ?? ElementId.InvalidElementId;
            floor.get_Parameter(BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL).value = structural ? 1 : 0;
            return floor;
        }

        /// <summary>Each end point of the curves meets another end point: the curves close into loops.</summary>
        static bool Closed(List<Curve> curves)
        {
            var ends = curves.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            return ends.All(p => ends.Count(q => q.IsAlmostEqualTo(p)) % 2 == 0);
        }
    }

    /// <summary>Stand-in: the layers of a wall, floor or roof type (none are kept here).</summary>
    public class CompoundStructure
    {
        internal CompoundStructure() { }
    }
}
