// Part of the stand-in for Revit's API: an element's geometry (Options, GeometryElement, GeometryInstance).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        readonly List<GeometryObject> items;
        internal GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        /// <summary>Stand-in: the box round the points of the curves (other geometry has none here).</summary>
        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = items.OfType<Curve>().SelectMany(c => c.Tessellate()).ToList();
            if (points.Count == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }
    }

    public class GeometryInstance : GeometryObject
    {
        readonly GeometryElement symbolGeometry;

        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            this.symbolGeometry = symbolGeometry;
            Transform = transform;
        }

        public Transform Transform { get; }

        public GeometryElement GetInstanceGeometry() => GetInstanceGeometry(Transform);

        /// <summary>
        /// Only curves are transformed here, and any other geometry object is passed through
        /// unchanged; Revit transforms all of the instance's geometry.
        /// </summary>
        public GeometryElement GetInstanceGeometry(Transform coordinateTransform) =>
            new GeometryElement(symbolGeometry.Select(g => g is Curve ? ((Curve)g).CreateTransformed(coordinateTransform) : g));
    }
}
