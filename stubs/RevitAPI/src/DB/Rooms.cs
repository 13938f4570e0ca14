// Part of the stand-in for Revit's API: rooms, areas and their boundaries (computing a room's boundary needs Revit's kernel:
// a room has the boundary loops that the model file gives it).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum SpatialElementBoundaryLocation { Finish, Center, CoreBoundary, CoreCenter }

    /// <summary>Stand-in: the location is kept; the model file's boundary serves every location.</summary>
    public class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; }
    }

    public class BoundarySegment
    {
        readonly Curve curve;
        internal BoundarySegment(Curve curve) { this.curve = curve; }
        internal BoundarySegment(Curve curve, ElementId elementId) { this.curve = curve; ElementId = elementId; }
        public Curve GetCurve() => curve;
        /// <summary>The element that bounds the room along this segment.</summary>
        public ElementId ElementId { get; } = ElementId.InvalidElementId;
    }

    public class SpatialElement : Element
    {
        internal SpatialElement() { }

        /// <summary>Stand-in: the boundary loops given by the model file.</summary>
        internal readonly List<IList<BoundarySegment>> boundary = new List<IList<BoundarySegment>>();

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            if (boundary.Count > 0) return boundary.Select(l => (IList<BoundarySegment>)l.ToList()).ToList();
            throw new System.InvalidOperationException("SpatialElement.GetBoundarySegments: room computation needs Revit's kernel.");
        }

        /// <summary>Stand-in: the area enclosed by the model file's boundary (the outer loop less the inner ones), 0 without one.</summary>
        public double Area => System.Math.Abs(boundary.Sum(loop =>
        {
            var poly = loop.SelectMany(s => s.GetCurve().Tessellate().Take(s.GetCurve().Tessellate().Count - 1)).ToList();
            double twice = 0;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++) twice += poly[j].X * poly[i].Y - poly[i].X * poly[j].Y;
            return twice / 2;
        }));

        /// <summary>Stand-in: the prism of the outer loop from the level (raised by ROOM_LOWER_OFFSET) up to the upper limit level (the own level
        /// when not given) raised by ROOM_UPPER_OFFSET: its top and bottom faces, and its volume.</summary>
        internal Solid Prism()
        {
            double Value(BuiltInParameter p) => get_Parameter(p)?.AsDouble() ?? 0;
            double Elevation(ElementId id) => (document.GetElement(id) as Level)?.Elevation ?? 0;
            double bottom = Elevation(LevelId) + Value(BuiltInParameter.ROOM_LOWER_OFFSET);
            double top = Elevation(get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL)?.AsElementId() ?? LevelId) + Value(BuiltInParameter.ROOM_UPPER_OFFSET);
            var solid = new Solid { volume = Area * (top - bottom) };
            foreach (double z in new[] { top, bottom })
            {
                var face = new PlanarFace { FaceNormal = z == top ? XYZ.BasisZ : XYZ.BasisZ.Negate() };
                var edges = new EdgeArray();
                edges.items.AddRange(boundary[0].Select(s => s.GetCurve()).Select(c => new Edge(Line.CreateBound(
                    new XYZ(c.GetEndPoint(0).X, c.GetEndPoint(0).Y, z), new XYZ(c.GetEndPoint(1).X, c.GetEndPoint(1).Y, z)))));
                face.EdgeLoops.items.Add(edges);
                face.Origin = edges.items[0].AsCurve().GetEndPoint(0);
                solid.faces.items.Add(face);
            }
            return solid;
        }

        /// <summary>The point lies inside the outer loop (by the plan's X and Y).</summary>
        internal bool Encloses(XYZ point)
        {
            if (boundary.Count == 0) return false;
            var poly = boundary[0].SelectMany(s => s.GetCurve().Tessellate()).ToList();
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].Y > point.Y) != (poly[j].Y > point.Y) &&
                    point.X < (poly[j].X - poly[i].X) * (point.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            return inside;
        }
    }

    public partial class Document
    {
        /// <summary>The room whose boundary holds the point, or null.</summary>
        public Architecture.Room GetRoomAtPoint(XYZ point) =>
            AllElements.OfType<Architecture.Room>().FirstOrDefault(r => r.Encloses(point));
    }

    public class Area : SpatialElement
    {
        internal Area() { category = BuiltInCategory.OST_Areas; }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        internal Room() { category = BuiltInCategory.OST_Rooms; }
        public string Number => get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString();

        /// <summary>Stand-in: the point lies inside the outer loop and between the bottom and the top of the room's prism (both included).</summary>
        public bool IsPointInRoom(XYZ point) =>
            Encloses(point) && Prism().Faces.Cast<PlanarFace>().All(f => (point - f.Origin).DotProduct(f.FaceNormal) < Curve.Tolerance);
    }

    public class RoomFilter : ElementFilter
    {
        public override bool PassesFilter(Element element) => element is Room;
    }

    public class RoomTag : Element
    {
        internal RoomTag() { }
        internal ElementId taggedRoomId = ElementId.InvalidElementId;
        public ElementId TaggedRoomId => taggedRoomId;
    }

    public class RoomTagType : FamilySymbol
    {
        internal RoomTagType() { category = BuiltInCategory.OST_RoomTags; }
    }
}
