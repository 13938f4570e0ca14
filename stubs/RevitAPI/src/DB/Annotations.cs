// Part of the stand-in for Revit's API: line subclasses, the curve-element filter, element geometry and bounding boxes,
// fill patterns, rooms and areas, MEP curves with connectors, and text notes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ModelLine : ModelCurve
    {
        internal ModelLine() { }
    }

    public class DetailLine : DetailCurve
    {
        internal DetailLine() { }
    }

    public enum CurveElementType { Invalid = -1, ModelCurve, DetailCurve, SymbolicCurve, ReferenceLine, AreaBasedLoadBoundaryLine, RoomSeparation, AreaSeparation, SpaceSeparation }

    public class CurveElementFilter : ElementFilter
    {
        readonly CurveElementType type;
        public CurveElementFilter(CurveElementType curveElementType) { type = curveElementType; }

        public override bool PassesFilter(Element element) =>
            type == CurveElementType.ModelCurve ? element is ModelCurve : type == CurveElementType.DetailCurve && element is DetailCurve;
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public View View { get; set; }
    }

    /// <summary>Stand-in: an element's geometry is its location curve, if any.</summary>
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        readonly List<GeometryObject> items;
        internal GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        internal GeometryInstance() { }
    }

    public partial class Element
    {
        public GeometryElement get_Geometry(Options options) =>
            location is LocationCurve ? new GeometryElement(new GeometryObject[] { ((LocationCurve)location).Curve }) : null;

        /// <summary>Stand-in: the box round the location curve's points, or a zero box at the location point; null without a location.</summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            IList<XYZ> pts = (location as LocationCurve)?.Curve.Tessellate()
                             ?? ((location as LocationPoint) != null ? new[] { ((LocationPoint)location).Point } : null);
            if (pts == null) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z)),
                Max = new XYZ(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z)),
            };
        }

        /// <summary>Elements with a category can be hidden, except views and levels' own datum.</summary>
        public bool CanBeHidden(View view) => Category != null && !(this is View);
    }

    public enum FillPatternTarget { Drafting, Model }

    public class FillPatternElement : Element
    {
        internal FillPatternElement() { }

        public static FillPatternElement GetFillPatternElementByName(Document doc, FillPatternTarget target, string name) =>
            doc.AllElements.OfType<FillPatternElement>().FirstOrDefault(f => f.Name == name);
    }

    public class Connector
    {
        internal Connector(XYZ origin) { Origin = origin; }
        public XYZ Origin { get; }
    }

    public class ConnectorSet : IEnumerable
    {
        internal readonly List<Connector> items = new List<Connector>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ConnectorManager
    {
        internal ConnectorManager(ConnectorSet connectors) { Connectors = connectors; }
        public ConnectorSet Connectors { get; }
    }

    /// <summary>Stand-in: a duct or pipe with a connector at each end of its location curve.</summary>
    public class MEPCurve : Element
    {
        internal MEPCurve() { }

        public ConnectorManager ConnectorManager
        {
            get
            {
                var set = new ConnectorSet();
                var c = (location as LocationCurve)?.Curve;
                if (c != null) { set.items.Add(new Connector(c.GetEndPoint(0))); set.items.Add(new Connector(c.GetEndPoint(1))); }
                return new ConnectorManager(set);
            }
        }
    }

    public class Area : Element
    {
        internal Area() { category = BuiltInCategory.OST_Areas; }
    }

    public class TextNoteType : ElementType
    {
        internal TextNoteType() { }
    }

    public class TextNote : Element
    {
        internal TextNote()
        {
            category = BuiltInCategory.OST_TextNotes;
            AddParameter("Text", BuiltInParameter.INVALID, StorageType.String, "");
        }

        public string Text => LookupParameter("Text").AsString();
        public XYZ Coord => ((LocationPoint)location).Point;

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
        {
            if (!(document.GetElement(viewId) is View)) throw new Exceptions.ArgumentException("viewId is not a view.");
            if (!(document.GetElement(typeId) is TextNoteType)) throw new Exceptions.ArgumentException("typeId is not a text note type.");
            var t = (TextNote)document.Add(new TextNote());
            t.OwnerViewId = viewId;
            t.location = new LocationPoint(t, position);
            t.LookupParameter("Text").Set(text);
            t.SetTypeId(typeId);
            return t;
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
        internal Room() { category = BuiltInCategory.OST_Rooms; }
    }
}
