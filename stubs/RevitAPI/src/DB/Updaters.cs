// Part of the stand-in for Revit's API: dynamic model updaters (IUpdater, UpdaterRegistry) and their triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        public AddInId(Guid val) { GUID = val; }
        public Guid GUID { get; }
    }

    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid guid) { AddInId = addInId; Guid = guid; }
        public AddInId AddInId { get; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => (obj as UpdaterId)?.Guid == Guid && ((UpdaterId)obj).AddInId.GUID == AddInId.GUID;
        public override int GetHashCode() => Guid.GetHashCode();
    }

    public enum ChangePriority
    {
        GridsLevelsReferencePlanes, Annotations, MEPAccessoriesFittingsSegmentsWires, MEPCalculations, MEPFixtures, MEPSystems,
        FloorsRoofsStructuralWalls, Structure, DoorsOpeningsWindows, RoomsSpacesZones, InteriorWalls, FreeStandingComponents, Views
    }

    /// <summary>What a trigger watches: additions, deletions or any change.</summary>
    public class ChangeType
    {
        internal readonly int kind;
        internal ChangeType(int kind) { this.kind = kind; }
    }

    public partial class Element
    {
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType(1);
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType(2);
        public static ChangeType GetChangeTypeAny() => new ChangeType(3);
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public class UpdaterData
    {
        readonly Document document;
        readonly ICollection<ElementId> added, deleted;
        internal UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> deleted)
        {
            this.document = document; this.added = added; this.deleted = deleted;
        }

        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => deleted.ToList();
        /// <summary>Stand-in: changes to kept elements are not tracked, so none is reported.</summary>
        public ICollection<ElementId> GetModifiedElementIds() => new List<ElementId>();
    }

    /// <summary>Stand-in: the session's updaters. A trigger watches the given elements, or those passing a filter, for
    /// additions or deletions. Revit runs the updaters inside the committing transaction; here they run just after it
    /// closes (an updater may then start its own transactions), and not again for what they change themselves.</summary>
    public static class UpdaterRegistry
    {
        class Trigger { public Document Document; public HashSet<ElementId> Ids; public ElementFilter Filter; public ChangeType Change; }

        static readonly Dictionary<UpdaterId, IUpdater> updaters = new Dictionary<UpdaterId, IUpdater>();
        static readonly Dictionary<UpdaterId, List<Trigger>> triggers = new Dictionary<UpdaterId, List<Trigger>>();
        static bool running;

        public static bool IsUpdaterRegistered(UpdaterId id) => updaters.ContainsKey(id);

        public static void RegisterUpdater(IUpdater updater) => RegisterUpdater(updater, false);

        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            if (updaters.ContainsKey(updater.GetUpdaterId())) throw new Exceptions.ArgumentException("The updater is already registered.");
            updaters[updater.GetUpdaterId()] = updater;
            triggers[updater.GetUpdaterId()] = new List<Trigger>();
        }

        public static void UnregisterUpdater(UpdaterId id)
        {
            if (!updaters.Remove(id)) throw new Exceptions.ArgumentException("The updater is not registered.");
            triggers.Remove(id);
        }

        public static void AddTrigger(UpdaterId id, Document document, ICollection<ElementId> elementIds, ChangeType change) =>
            Add(id, new Trigger { Document = document, Ids = new HashSet<ElementId>(elementIds), Change = change });

        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) =>
            Add(id, new Trigger { Document = document, Filter = filter, Change = change });

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) =>
            Add(id, new Trigger { Filter = filter, Change = change });

        static void Add(UpdaterId id, Trigger trigger)
        {
            if (!updaters.ContainsKey(id)) throw new Exceptions.ArgumentException("The updater is not registered.");
            triggers[id].Add(trigger);
        }

        /// <summary>Called by a committed transaction with the elements it added and deleted.</summary>
        internal static void Run(Document document, ICollection<ElementId> added, ICollection<ElementId> deleted)
        {
            if (running) return;
            running = true;
            try
            {
                foreach (var kv in updaters.ToList())
                {
                    var ts = triggers[kv.Key].Where(t => t.Document == null || t.Document == document).ToList();
                    Func<ElementId, int, bool> watched = (id, kind) => ts.Any(t => (t.Change.kind & kind) != 0 &&
                        (t.Ids != null ? t.Ids.Contains(id) : kind == 2 || t.Filter.PassesFilter(document.GetElement(id))));
                    var a = added.Where(id => watched(id, 1)).ToList();
                    var d = deleted.Where(id => watched(id, 2)).ToList();
                    if (a.Count > 0 || d.Count > 0) kv.Value.Execute(new UpdaterData(document, a, d));
                }
            }
            finally { running = false; }
        }
    }
}
