// Part of the stand-in for Revit's API: rooms, areas and their boundaries (computing a room's boundary needs Revit's kernel).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SpatialElementBoundaryOptions
    {
    }

    public class BoundarySegment
    {
        readonly Curve curve;
        internal BoundarySegment(Curve curve) { this.curve = curve; }
        public Curve GetCurve() => curve;
    }

    public class SpatialElement : Element
    {
        internal SpatialElement() { }

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            throw new System.InvalidOperationException("SpatialElement.GetBoundarySegments: room computation needs Revit's kernel.");
        }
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
