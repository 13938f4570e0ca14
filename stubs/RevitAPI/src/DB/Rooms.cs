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
    }

    public class RoomTag : Element
    {
        internal RoomTag() { }
    }
}
