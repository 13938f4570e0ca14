// Part of the stand-in for Revit's API: solids, faces and the solid operations, which need Revit's geometry kernel and throw here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class Face : GeometryObject
    {
        internal Face() { }

        /// <summary>The loops of edges round the face.</summary>
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();

        public IList<CurveLoop> GetEdgesAsCurveLoops() =>
            EdgeLoops.items.Select(loop => CurveLoop.Create(loop.items.Select(e => e.AsCurve()).ToList())).ToList();

        public SetComparisonResult Intersect(Curve curve)
        {
            throw new System.InvalidOperationException("Face.Intersect needs Revit's kernel.");
        }

        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            throw new System.InvalidOperationException("Face.Intersect needs Revit's kernel.");
        }

        public double Area => throw new System.InvalidOperationException("Face.Area needs Revit's kernel.");

        public Reference Reference { get; internal set; }

        public XYZ ComputeNormal(UV point)
        {
            throw new System.InvalidOperationException("Face.ComputeNormal needs Revit's kernel.");
        }

        public BoundingBoxUV GetBoundingBox()
        {
            throw new System.InvalidOperationException("Face.GetBoundingBox needs Revit's kernel.");
        }
    }

    public class BoundingBoxUV
    {
        internal BoundingBoxUV() { }
        public UV Min { get; }
        public UV Max { get; }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace() { }
        public XYZ FaceNormal { get; internal set; }
        public XYZ Origin { get; internal set; }

        /// <summary>
        /// Through a PlanarFace-typed reference this throws, unlike Revit, which returns the face's
        /// edge loops. A Face-typed reference still reaches the base method, which builds the loops
        /// from EdgeLoops.
        /// </summary>
        public System.Collections.Generic.IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            throw new System.InvalidOperationException("PlanarFace.GetEdgesAsCurveLoops needs Revit's kernel.");
        }
    }

    public class CylindricalFace : Face { internal CylindricalFace() { } public XYZ Origin { get; internal set; } }

    public class FaceArray : IEnumerable
    {
        internal readonly List<Face> items = new List<Face>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Face get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Solid : GeometryObject
    {
        internal Solid() { }
        internal readonly FaceArray faces = new FaceArray();
        /// <summary>Stand-in: the faces of a prism the stand-in made (a floor's); other solids have none here.</summary>
        public FaceArray Faces => faces;
        internal double? volume;
        /// <summary>Stand-in: known for a room's prism only.</summary>
        public double Volume => volume ?? throw new System.InvalidOperationException("Solid.Volume needs Revit's kernel.");
        /// <summary>The edges of its faces.</summary>
        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                foreach (Face f in faces) foreach (EdgeArray loop in f.EdgeLoops) edges.items.AddRange(loop.items);
                return edges;
            }
        }
    }

    public enum BooleanOperationsType { Union, Difference, Intersect }

    public static class GeometryCreationUtilities
    {
        /// <summary>
        /// Throws here, unlike Revit, which returns the solid swept from the profile loops along
        /// the direction by the distance. The Boolean and split utilities below throw in the same
        /// way, where Revit returns their result solids.
        /// </summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            throw new System.InvalidOperationException("GeometryCreationUtilities.CreateExtrusionGeometry needs Revit's kernel.");
        }
    }

    public static class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            throw new System.InvalidOperationException("BooleanOperationsUtils.ExecuteBooleanOperation needs Revit's kernel.");
        }
    }

    public static class SolidUtils
    {
        public static IList<Solid> SplitVolumes(Solid solid)
        {
            throw new System.InvalidOperationException("SolidUtils.SplitVolumes needs Revit's kernel.");
        }
    }
}
