// Part of the stand-in for Revit's API: a floor's shape editing, which keeps the points drawn on it (re-shaping the slab is Revit's kernel work).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SlabShapeVertex
    {
        internal SlabShapeVertex(XYZ position) { Position = position; }
        public XYZ Position { get; internal set; }
    }

    public class SlabShapeVertexArray : IEnumerable
    {
        internal readonly List<SlabShapeVertex> items = new List<SlabShapeVertex>();
        public int Size => items.Count;
        public SlabShapeVertex get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class SlabShapeEditor
    {
        internal SlabShapeEditor() { }

        public bool IsEnabled { get; private set; }
        public SlabShapeVertexArray SlabShapeVertices { get; } = new SlabShapeVertexArray();

        public void Enable() { IsEnabled = true; }

        /// <summary>Adds a vertex at the point (the slab is shape-edited from then on).</summary>
        public SlabShapeVertex DrawPoint(XYZ location)
        {
            Enable();
            var v = new SlabShapeVertex(location);
            SlabShapeVertices.items.Add(v);
            return v;
        }

        /// <summary>Moves the vertex up or down by the offset.</summary>
        public void ModifySubElement(SlabShapeVertex vertex, double offset)
        {
            vertex.Position = new XYZ(vertex.Position.X, vertex.Position.Y, vertex.Position.Z + offset);
        }

        public void ResetSlabShape()
        {
            SlabShapeVertices.items.Clear();
            IsEnabled = false;
        }
    }
}
