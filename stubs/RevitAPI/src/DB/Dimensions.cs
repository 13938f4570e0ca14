// Part of the stand-in for Revit's API: references to collect for a dimension, and the dimension itself (its line and references).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ReferenceArray : IEnumerable
    {
        internal readonly List<Reference> items = new List<Reference>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Reference reference) => items.Add(reference);
        public Reference get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Dimension : Element
    {
        internal Dimension() { category = BuiltInCategory.OST_Dimensions; }

        public ReferenceArray References { get; } = new ReferenceArray();
        public Curve Curve => ((LocationCurve)location).Curve;
        public View View => document.GetElement(OwnerViewId) as View;
    }
}
