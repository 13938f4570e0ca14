// Part of the stand-in for Revit's API: the document, an in-memory store of elements with ids.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        int nextId = 1;
        bool loading;
        ElementId activeViewId = ElementId.InvalidElementId;
        internal Transaction openTransaction;

        /// <summary>Stand-in: a new project document with "Level 1" at 0 and its floor plan as the active view.</summary>
        public Document() : this(true) { }

        Document(bool withDefaults)
        {
            Create = new Creation.Document(this);
            if (!withDefaults) return;
            loading = true;
            var level = Add(new Level { Name = "Level 1" });
            var plan = Add(new ViewPlan { LevelId = level.Id });
            plan.Name = "Level 1";
            activeViewId = plan.Id;
            loading = false;
        }

        public string Title { get; private set; } = "Project1";
        public string PathName { get; private set; } = "";
        public bool IsFamilyDocument { get; private set; }
        /// <summary>Stand-in: a model here has no central model, so it is never workshared.</summary>
        public bool IsWorkshared => false;
        public ApplicationServices.Application Application { get; internal set; }
        public Creation.Document Create { get; }
        public bool IsModifiable => openTransaction != null;
        public View ActiveView => GetElement(activeViewId) as View;

        internal void SetActiveView(View view) => activeViewId = view.Id;

        public Element GetElement(ElementId id)
        {
            Element e;
            return !ReferenceEquals(id, null) && elements.TryGetValue(id.IntegerValue, out e) ? e : null;
        }

        public Element GetElement(Reference reference) => GetElement(reference.ElementId);

        public Element GetElement(string uniqueId) => elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        /// <summary>Deletes the element and those that depend on it (hosted on a deleted level, owned by a deleted view).</summary>
        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new List<ElementId> { elementId });

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            CheckModifiable();
            var gone = new List<ElementId>();
            foreach (var id in elementIds)
                if (GetElement(id) == null) throw new Exceptions.ArgumentException("The element " + id + " does not exist in the document.");
            var queue = new Queue<ElementId>(elementIds);
            while (queue.Count > 0)
            {
                var id = queue.Dequeue();
                if (!elements.Remove(id.IntegerValue)) continue;
                gone.Add(id);
                foreach (var e in elements.Values.Where(e => e.LevelId == id || e.OwnerViewId == id)) queue.Enqueue(e.Id);
            }
            return gone;
        }

        /// <summary>Reading a family file (.rfa) is the host kernel's work: the stand-in refuses.</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            CheckModifiable();
            throw new System.InvalidOperationException("Document.LoadFamily: the stand-in cannot read family files (" + filename + ").");
        }

        public void Save()
        {
            if (PathName == "") throw new Exceptions.InvalidOperationException("The document has never been saved; use SaveAs.");
            SaveAs(PathName);
        }

        public void SaveAs(string filepath)
        {
            if (IsModifiable) throw new Exceptions.InvalidOperationException("Saving is not allowed while a transaction is open.");
            SaveModel(filepath);
            PathName = Path.GetFullPath(filepath);
            Title = Path.GetFileNameWithoutExtension(filepath);
        }

        internal IEnumerable<Element> AllElements => elements.Values;

        internal void CheckModifiable()
        {
            if (!IsModifiable && !loading)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
        }

        internal Element Add(Element e) => Put(e, nextId);

        Element Put(Element e, int id)
        {
            CheckModifiable();
            e.Id = new ElementId(id);
            e.document = this;
            elements.Add(id, e);
            if (id >= nextId) nextId = id + 1;
            return e;
        }

        internal object TakeSnapshot() =>
            new object[] { elements.Values.Select(e => new KeyValuePair<Element, object[]>(e, e.SaveState())).ToList(), nextId, activeViewId };

        /// <summary>Tells the application's DocumentChanged handlers which ids appeared and went since the snapshot.</summary>
        internal void RaiseDocumentChanged(object snapshot)
        {
            var before = ((List<KeyValuePair<Element, object[]>>)((object[])snapshot)[0]).Select(kv => kv.Key.Id.IntegerValue).ToList();
            var added = elements.Keys.Except(before).Select(i => new ElementId(i)).ToList();
            var deleted = before.Except(elements.Keys).Select(i => new ElementId(i)).ToList();
            Application?.OnDocumentChanged(new Events.DocumentChangedEventArgs(this, added, deleted));
        }

        internal void RestoreSnapshot(object snapshot)
        {
            var s = (object[])snapshot;
            elements.Clear();
            foreach (var kv in (List<KeyValuePair<Element, object[]>>)s[0])
            {
                elements.Add(kv.Key.Id.IntegerValue, kv.Key);
                kv.Key.RestoreState(kv.Value);
            }
            nextId = (int)s[1];
            activeViewId = (ElementId)s[2];
        }
    }
}
