// Part of the stand-in for Revit's API: the user's selection and picks, taken from a queue the host or a test fills.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement }

    [System.Flags]
    public enum ObjectSnapTypes
    {
        None = 0, Endpoints = 1, Midpoints = 2, Nearest = 4, WorkPlaneGrid = 8, Intersections = 16, Centers = 32,
        Perpendicular = 64, Tangents = 128, Quadrants = 256, Points = 512, CodePoints = 1024
    }

    public enum PickBoxStyle { Crossing, Enclosing, Directional }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class PickedBox
    {
        internal PickedBox(XYZ min, XYZ max) { Min = min; Max = max; }
        public XYZ Min { get; }
        public XYZ Max { get; }
    }

    /// <summary>
    /// Stand-in: the user's picks in order. A pick is an element (with an optional point on it), a point,
    /// or "done" (the Finish button of a multiple pick); a wait lets the open windows run first. Picking from an empty queue is pressing Esc.
    /// </summary>
    public static class PickQueue
    {
        internal class Pick { public ElementId Id; public XYZ Point; public int Wait; }
        static readonly Queue<Pick> picks = new Queue<Pick>();

        public static int Count => picks.Count;
        public static void Clear() => picks.Clear();
        public static void Enqueue(ElementId id) => picks.Enqueue(new Pick { Id = id });
        public static void Enqueue(ElementId id, XYZ pointOnElement) => picks.Enqueue(new Pick { Id = id, Point = pointOnElement });
        public static void Enqueue(XYZ point) => picks.Enqueue(new Pick { Point = point });
        public static void EnqueueDone() => picks.Enqueue(new Pick());

        /// <summary>One pick a line: "element ID", "element ID X Y Z", "point X Y Z", "done" or "wait MS"; blank lines and # comments are skipped.</summary>
        public static void Load(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string[] w = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#")) continue;
                if (w[0] == "done") EnqueueDone();
                else if (w[0] == "point") Enqueue(Xyz(w, 1));
                else if (w[0] == "wait") picks.Enqueue(new Pick { Wait = int.Parse(w[1]) });
                else if (w[0] == "element") picks.Enqueue(new Pick { Id = new ElementId(int.Parse(w[1])), Point = w.Length >= 5 ? Xyz(w, 2) : null });
                else throw new System.FormatException("Unknown pick: " + line);
            }
        }

        static XYZ Xyz(string[] w, int i) => new XYZ(
            double.Parse(w[i], CultureInfo.InvariantCulture), double.Parse(w[i + 1], CultureInfo.InvariantCulture),
            double.Parse(w[i + 2], CultureInfo.InvariantCulture));

        /// <summary>Waits at the head of the queue: for that many milliseconds the open windows run (the user at a tool window between picks).</summary>
        static void Waits()
        {
            while (picks.Count > 0 && picks.Peek().Wait > 0)
            {
                System.DateTime until = System.DateTime.Now.AddMilliseconds(picks.Dequeue().Wait);
                while (System.DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        internal static Pick Next(bool element)
        {
            Waits();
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
            Waits();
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

        /// <summary>The selected elements (the old API's selection set).</summary>
        public SelElementSet Elements
        {
            get
            {
                var set = new SelElementSet();
                foreach (var id in selected) if (uidoc.Document.GetElement(id) != null) set.Insert(uidoc.Document.GetElement(id));
                return set;
            }
        }
        public void SetElementIds(ICollection<ElementId> elementIds) => selected = elementIds.ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, "");

        public Reference PickObject(ObjectType objectType, string statusPrompt)
        {
            var p = PickQueue.Next(true);
            if (p.Id == null) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return new Reference(p.Id, p.Point);
        }

        public IList<Reference> PickObjects(ObjectType objectType) => PickObjects(objectType, "");

        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt)
        {
            System.Windows.Forms.Application.DoEvents();
            return PickQueue.NextElements().Select(id => new Reference(id, null)).ToList();
        }

        public XYZ PickPoint() => PickPoint("");

        public XYZ PickPoint(string statusPrompt)
        {
            var p = PickQueue.Next(false);
            if (p.Point == null) throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return p.Point;
        }

        /// <summary>Stand-in: a queued element that the filter refuses is one the user could not have picked. As in Revit, the open
        /// windows get their turn while the pick waits (a modeless tool window's choices are made then).</summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            System.Windows.Forms.Application.DoEvents();
            Reference r = PickObject(objectType, statusPrompt);
            if (!Allowed(selectionFilter, r))
                throw new System.InvalidOperationException("PickQueue: the filter refuses the picked element " + r.ElementId + ".");
            return r;
        }

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) => PickObjects(objectType, selectionFilter, "");

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) =>
            PickObjects(objectType, statusPrompt).Where(r => Allowed(selectionFilter, r)).ToList();

        bool Allowed(ISelectionFilter filter, Reference r) =>
            filter.AllowElement(uidoc.Document.GetElement(r.ElementId)) && filter.AllowReference(r, r.GlobalPoint);

        public XYZ PickPoint(ObjectSnapTypes snapSettings, string statusPrompt) => PickPoint(statusPrompt);

        /// <summary>Two queued points are the corners; Directional keeps them in drag order, the others give min and max.</summary>
        public PickedBox PickBox(PickBoxStyle style, string statusPrompt)
        {
            XYZ a = PickPoint(statusPrompt), b = PickPoint(statusPrompt);
            if (style == PickBoxStyle.Directional) return new PickedBox(a, b);
            return new PickedBox(new XYZ(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Min(a.Z, b.Z)),
                                 new XYZ(System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y), System.Math.Max(a.Z, b.Z)));
        }

        public IList<Element> PickElementsByRectangle(ISelectionFilter filter, string statusPrompt) =>
            PickElementsByRectangle(statusPrompt).Where(filter.AllowElement).ToList();

        public IList<Element> PickElementsByRectangle() => PickElementsByRectangle("");

        public IList<Element> PickElementsByRectangle(string statusPrompt) =>
            PickQueue.NextElements().Select(uidoc.Document.GetElement).Where(e => e != null).ToList();
    }
}
