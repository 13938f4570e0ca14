// Part of the stand-in for Revit's API: the vertices of a floor's shape editing. The stand-in's floors are flat, so their arrays stay empty.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SlabShapeVertex
    {
        internal SlabShapeVertex(XYZ position) { Position = position; }
        public XYZ Position { get; }
    }

    public class SlabShapeVertexArray : IEnumerable
    {
        internal readonly List<SlabShapeVertex> items = new List<SlabShapeVertex>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
