// Part of the stand-in for Revit's API: openings cut in a host (Opening), made by Document.Create.NewOpening.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        internal ElementId hostId = ElementId.InvalidElementId;
        internal Opening() { category = BuiltInCategory.OST_FloorOpening; }
        public CurveArray BoundaryCurves { get; } = new CurveArray();
        public Element Host => document.GetElement(hostId);
        /// <summary>A wall opening's two corners; empty for a profile opening.</summary>
        public IList<XYZ> BoundaryRect { get; } = new List<XYZ>();
        public bool IsRectBoundary => BoundaryRect.Count == 2;
    }
}
