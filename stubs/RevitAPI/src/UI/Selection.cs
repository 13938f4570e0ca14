// Part of the stand-in for Revit's API: the user's selection and picks, taken from a queue the host or a test fills.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement }

    /// <summary>
    /// Stand-in: the user's picks in order. A pick is an element (with an optional point on it), a point,
    /// or "done" (the Finish button of a multiple pick). Picking from an empty queue is pressing Esc.
    /// </summary>
    public static class PickQueue
    {
        internal class Pick { public ElementId Id; public XYZ Point; }
        static readonly Queue<Pick> picks = new Queue<Pick>();

        public static int Count => picks.Count;
        public static void Clear() => picks.Clear();
        public static void Enqueue(ElementId id) => picks.Enqueue(new Pick { Id = id });
        public static void Enqueue(ElementId id, XYZ pointOnElement) => picks.Enqueue(new Pick { Id = id, Point = pointOnElement });
        public static void Enqueue(XYZ point) => picks.Enqueue(new Pick { Point = point });
        public static void EnqueueDone() => picks.Enqueue(new Pick());

        /// <summary>One pick a line: "element ID", "element ID X Y Z", "point X Y Z" or "done"; blank lines and # comments are skipped.</summary>
        public static void Load(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string[] w = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#")) continue;
                if (w[0] == "done") EnqueueDone();
                else if (w[0] == "point") Enqueue(Xyz(w, 1));
                else if (w[0] == "element") picks.Enqueue(new Pick { Id = new ElementId(int.Parse(w[1])), Point = w.Length >= 5 ? Xyz(w, 2) : null });
                else throw new System.FormatException("Unknown pick: " + line);
            }
        }

        static XYZ Xyz(string[] w, int i) => new XYZ(
            double.Parse(w[i], CultureInfo.InvariantCulture), double.Parse(w[i + 1], CultureInfo.InvariantCulture),
            double.Parse(w[i + 2], CultureInfo.InvariantCulture));

        internal static Pick Next(bool element)
        {
            if (picks.Count == 0) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            Pick p = picks.Peek();
            if (p.Id == null && p.Point == null) return picks.Dequeue();
            if ((p.Id != null) != element)
                throw new System.InvalidOperationException("PickQueue: the next pick is " + (element ? "a point" : "an element") + ", not what the command asks for.");
            return picks.Dequeue();
        }

        /// <summary>Element picks up to "done" or the end of the queue.</summary>
        internal static List<ElementId> NextElements()
        {
            if (picks.Count == 0) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            var ids = new List<ElementId>();
            while (picks.Count > 0)
            {
                Pick p = Next(true);
                if (p.Id == null) break;
                ids.Add(p.Id);
            }
            return ids;
        }
    }

    public class Selection
    {
        readonly UIDocument uidoc;
        ICollection<ElementId> selected = new List<ElementId>();

        internal Selection(UIDocument uidoc) { this.uidoc = uidoc; }

        public ICollection<ElementId> GetElementIds() => selected.ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) => selected = elementIds.ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, "");

        public Reference PickObject(ObjectType objectType, string statusPrompt)
        {
            var p = PickQueue.Next(true);
            if (p.Id == null) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return new Reference(p.Id, p.Point);
        }

        public IList<Reference> PickObjects(ObjectType objectType) => PickObjects(objectType, "");

        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) =>
            PickQueue.NextElements().Select(id => new Reference(id, null)).ToList();

        public XYZ PickPoint() => PickPoint("");

        public XYZ PickPoint(string statusPrompt)
        {
            var p = PickQueue.Next(false);
            if (p.Point == null) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return p.Point;
        }

        public IList<Element> PickElementsByRectangle() => PickElementsByRectangle("");

        public IList<Element> PickElementsByRectangle(string statusPrompt) =>
            PickQueue.NextElements().Select(uidoc.Document.GetElement).Where(e => e != null).ToList();
    }
}
