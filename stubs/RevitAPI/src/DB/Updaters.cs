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

    /// <summary>What a trigger watches; only additions are modelled.</summary>
    public class ChangeType
    {
        internal ChangeType() { }
    }

    public partial class Element
    {
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType();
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
        readonly ICollection<ElementId> added;
        internal UpdaterData(Document document, ICollection<ElementId> added) { this.document = document; this.added = added; }

        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
    }

    /// <summary>Stand-in: the session's updaters. A trigger watches the given elements, or those passing a filter, for
    /// additions. As in Revit, the updaters run inside the committing transaction before it closes, so their changes join
    /// it and an updater cannot start a transaction of its own; they do not run again for what they change themselves.</summary>
    public static class UpdaterRegistry
    {
        class Trigger { public Document Document; public HashSet<ElementId> Ids; public ElementFilter Filter; }

        static readonly Dictionary<UpdaterId, IUpdater> updaters = new Dictionary<UpdaterId, IUpdater>();
        static readonly Dictionary<UpdaterId, List<Trigger>> triggers = new Dictionary<UpdaterId, List<Trigger>>();
        static bool running;

        public static bool IsUpdaterRegistered(UpdaterId id) => updaters.ContainsKey(id);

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
            Add(id, new Trigger { Document = document, Ids = new HashSet<ElementId>(elementIds) });

        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) =>
            Add(id, new Trigger { Document = document, Filter = filter });

        static void Add(UpdaterId id, Trigger trigger)
        {
            if (!updaters.ContainsKey(id)) throw new Exceptions.ArgumentException("The updater is not registered.");
            triggers[id].Add(trigger);
        }

        /// <summary>Called by a committing transaction, still open, with the elements it added.</summary>
        internal static void Run(Document document, ICollection<ElementId> added)
        {
            if (running) return;
            running = true;
            try
            {
                foreach (var kv in updaters.ToList())
                {
                    var ts = triggers[kv.Key].Where(t => t.Document == document).ToList();
                    var a = added.Where(id => ts.Any(t => t.Ids != null ? t.Ids.Contains(id) : t.Filter.PassesFilter(document.GetElement(id)))).ToList();
                    if (a.Count > 0) kv.Value.Execute(new UpdaterData(document, a));
                }
            }
            finally { running = false; }
        }
    }
}
