// Part of the stand-in for Revit's API: openings cut in a host (Opening), made by Document.Create.NewOpening.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        internal ElementId hostId = ElementId.InvalidElementId;
        internal Opening() { category = BuiltInCategory.OST_FloorOpening; location = new Location { owner = this }; }
        public CurveArray BoundaryCurves { get; } = new CurveArray();
        public Element Host => document.GetElement(hostId);
        /// <summary>A wall opening's two corners; empty for a profile opening.</summary>
        public IList<XYZ> BoundaryRect { get; } = new List<XYZ>();
        public bool IsRectBoundary => BoundaryRect.Count == 2;

        /// <summary>Stand-in: an opening's geometry is its boundary: the profile's curves, or the rectangle's four edges.</summary>
        public new GeometryElement get_Geometry(Options options)
        {
            if (!IsRectBoundary) return new GeometryElement(BoundaryCurves.Cast<Curve>());
            XYZ a = BoundaryRect[0], c = BoundaryRect[1], b = new XYZ(c.X, c.Y, a.Z), d = new XYZ(a.X, a.Y, c.Z);
            return new GeometryElement(new[] { Line.CreateBound(a, b), Line.CreateBound(b, c), Line.CreateBound(c, d), Line.CreateBound(d, a) });
        }

        internal void Transform(Transform t)
        {
            for (int i = 0; i < BoundaryRect.Count; i++) BoundaryRect[i] = t.OfPoint(BoundaryRect[i]);
            var curves = BoundaryCurves.Cast<Curve>().Select(c => c.CreateTransformed(t)).ToList();
            BoundaryCurves.Clear();
            foreach (var c in curves) BoundaryCurves.Append(c);
        }
    }
}
