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
        /// <summary>The family's types and parameters; null in a project document.</summary>
        public FamilyManager FamilyManager { get; private set; }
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

        /// <summary>The old lookup by id (before GetElement).</summary>
        public Element get_Element(ElementId id) => GetElement(id);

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

        /// <summary>Stand-in: loads a family file of the stand-in's own format as a family named after the file, with a
        /// family symbol for each of its types holding the type's values; false when a family of that name is loaded.</summary>
        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);

        /// <summary>Loads the family file's types, or only the one named typeName (into the family when it is loaded already);
        /// false when nothing new is loaded.</summary>
        bool LoadFamily(string filename, string typeName, out Family family)
        {
            CheckModifiable();
            var source = Load(filename);
            if (!source.IsFamilyDocument) throw new Exceptions.ArgumentException("The file is not a family file: " + filename);
            string name = Path.GetFileNameWithoutExtension(filename);
            Family owner = family = elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == name);
            var types = source.FamilyManager.Types.Cast<FamilyType>().ToList();
            var loaded = types.Where(t => typeName == null ? owner == null : t.Name == typeName).ToList();
            if (loaded.Count == 0 || owner != null && elements.Values.OfType<FamilySymbol>().Any(f => f.familyId == owner.Id && f.Name == typeName)) return false;
            if (family == null)
            {
                family = (Family)Add(new Family { Name = name, category = source.FamilyManager.category });
                family.instanceParameters.AddRange(source.FamilyManager.GetParameters().Where(p => types.All(t => !t.values.ContainsKey(p))));
            }
            foreach (FamilyType type in loaded)
            {
                var symbol = (FamilySymbol)Add(new FamilySymbol { Name = type.Name, category = family.category, familyId = family.Id });
                foreach (var v in type.values) symbol.AddParameter(v.Key.Definition.Name, BuiltInParameter.INVALID, v.Key.StorageType, v.Value);
            }
            return true;
        }

        public bool LoadFamily(string filename)
        {
            Family family;
            return LoadFamily(filename, out family);
        }

        public void Save()
        {
            if (PathName == "") throw new Exceptions.InvalidOperationException("The document has never been saved; use SaveAs.");
            SaveAs(PathName);
        }

        public void SaveAs(string filepath)
        {
            if (IsModifiable) throw new Exceptions.InvalidOperationException("Saving is not allowed while a transaction is open.");
            // The file carries the title that the document takes from its new name.
            Title = Path.GetFileNameWithoutExtension(filepath);
            SaveModel(filepath);
            PathName = Path.GetFullPath(filepath);
        }

        /// <summary>Closes a document that the application opened, saving it first when asked and it has a file.</summary>
        public bool Close(bool saveModified)
        {
            if (IsModifiable) throw new Exceptions.InvalidOperationException("Closing is not allowed while a transaction is open.");
            if (saveModified && PathName != "") SaveModel(PathName);
            return true;
        }

        public ThumbnailImage get_Thumbnail(int size) => new ThumbnailImage();

        internal IEnumerable<Element> AllElements => elements.Values;

        /// <summary>Stand-in: a document made from a template has never been saved.</summary>
        internal void MakeUntitled()
        {
            PathName = "";
            Title = "Project1";
            IsFamilyDocument = false;
        }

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
            if (!loading) Bind(e);
            return e;
        }

        /// <summary>Before a commit closes, inside its transaction: runs the updaters with the elements it added.</summary>
        internal void RunUpdaters(object snapshot)
        {
            var before = new HashSet<ElementId>(((List<KeyValuePair<Element, object[]>>)((object[])snapshot)[0]).Select(kv => kv.Key.Id));
            UpdaterRegistry.Run(this, elements.Values.Select(e => e.Id).Where(id => !before.Contains(id)).ToList());
        }

        /// <summary>After a commit that added or deleted elements (its updaters' changes included): raises DocumentChanged with them.</summary>
        internal void Changed(object snapshot)
        {
            var before = new HashSet<ElementId>(((List<KeyValuePair<Element, object[]>>)((object[])snapshot)[0]).Select(kv => kv.Key.Id));
            var added = elements.Values.Select(e => e.Id).Where(id => !before.Remove(id)).ToList();
            if (added.Count == 0 && before.Count == 0) return;
            Application?.OnDocumentChanged(new Events.DocumentChangedEventArgs(added, before.ToList()));
        }

        /// <summary>Stand-in: the store is always up to date.</summary>
        public void Regenerate() { }

        /// <summary>Opening a family for editing needs Revit's kernel.</summary>
        public Document EditFamily(Family loadedFamily)
        {
            throw new System.InvalidOperationException("Document.EditFamily: the stand-in cannot open families for editing.");
        }

        public bool LoadFamilySymbol(string filename, string name)
        {
            Family family;
            return LoadFamily(filename, name, out family);
        }

        internal object TakeSnapshot() =>
            new object[] { elements.Values.Select(e => new KeyValuePair<Element, object[]>(e, e.SaveState())).ToList(), nextId, activeViewId };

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
