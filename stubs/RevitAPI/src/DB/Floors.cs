// Part of the stand-in for Revit's API: floors, kept as their boundary (the model file's curve rows, or the profile they
// were made from), level, offset and thickness.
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
            // The structural flag and the mark, under the names Revit's Chinese interface (the add-in's) gives them.
            AddParameter("结构", BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL, StorageType.Integer, 0);
            AddParameter("标记", BuiltInParameter.ALL_MODEL_MARK, StorageType.String, "");
        }

        /// <summary>Stand-in: the floor's boundary curves.</summary>
        public IList<Curve> Profile => boundary.ToList();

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

        SlabShapeEditor slabShapeEditor;
        /// <summary>The floor's shape editor (one per floor).</summary>
        public SlabShapeEditor GetSlabShapeEditor() => slabShapeEditor ?? (slabShapeEditor = new SlabShapeEditor());

        /// <summary>The prism of the boundary from the top down by the thickness: a top, a bottom and a side face per boundary curve, each
        /// with one loop of edges.</summary>
        internal Solid Prism()
        {
            double top = ((document.GetElement(LevelId) as Level)?.Elevation ?? 0) + get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();
            double bottom = top - get_Parameter(BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM).AsDouble();
            Curve At(Curve c, double z) => Line.CreateBound(new XYZ(c.GetEndPoint(0).X, c.GetEndPoint(0).Y, z), new XYZ(c.GetEndPoint(1).X, c.GetEndPoint(1).Y, z));
            PlanarFace Face(IEnumerable<Curve> loop, XYZ normal)
            {
                var f = new PlanarFace { FaceNormal = normal, Origin = loop.First().GetEndPoint(0) };
                var edges = new EdgeArray();
                edges.items.AddRange(loop.Select(c => new Edge(c)));
                f.EdgeLoops.items.Add(edges);
                return f;
            }
            var solid = new Solid();
            solid.faces.items.Add(Face(boundary.Select(c => At(c, top)), XYZ.BasisZ));
            solid.faces.items.Add(Face(boundary.Select(c => At(c, bottom)), XYZ.BasisZ.Negate()));
            foreach (Curve c in boundary)
            {
                XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
                XYZ a0 = new XYZ(a.X, a.Y, bottom), b0 = new XYZ(b.X, b.Y, bottom), a1 = new XYZ(a.X, a.Y, top), b1 = new XYZ(b.X, b.Y, top);
                if (top - bottom < Line.ShortCurveTolerance) continue;
                solid.faces.items.Add(Face(new Curve[] { Line.CreateBound(a0, b0), Line.CreateBound(b0, b1), Line.CreateBound(b1, a1), Line.CreateBound(a1, a0) },
                    (b - a).CrossProduct(XYZ.BasisZ).Normalize()));
            }
            return solid;
        }

        /// <summary>A floor of the profile, of the type (the document's first floor type when null), on the level (else the
        /// active view's).</summary>
        internal static Floor Create(Document doc, CurveArray profile, FloorType floorType, Level level, bool structural)
        {
            doc.CheckModifiable();
            floorType = floorType ?? doc.AllElements.OfType<FloorType>().FirstOrDefault();
            if (floorType == null) throw new Exceptions.ArgumentException("The document has no floor type.");
            List<Curve> curves = profile.Cast<Curve>().ToList();
            if (curves.Count < 2 || !Closed(curves)) throw new Exceptions.ArgumentException("The input curves do not form a closed loop.");
            var floor = (Floor)doc.Add(new Floor());
            floor.boundary.AddRange(curves);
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
