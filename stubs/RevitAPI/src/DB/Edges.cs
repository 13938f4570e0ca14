// Part of the stand-in for Revit's API: the edges of a face and their loops.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
    {
        readonly Curve curve;
        internal Edge(Curve curve) { this.curve = curve; }

        public Curve AsCurve() => curve;
        public IList<XYZ> Tessellate() => curve.Tessellate();
        /// <summary>
        /// Here this is just the Length of the underlying curve, while Revit's value for an edge is
        /// an approximation.
        /// </summary>
        public double ApproximateLength => curve.Length;
        public XYZ Evaluate(double param) => curve.Evaluate(param, true);
    }

    public class EdgeArray : IEnumerable
    {
        internal readonly List<Edge> items = new List<Edge>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Edge get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class EdgeArrayArray : IEnumerable
    {
        internal readonly List<EdgeArray> items = new List<EdgeArray>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public EdgeArray get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
