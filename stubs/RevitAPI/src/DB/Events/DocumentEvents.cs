// Part of the stand-in for Revit's API: the document event arguments (Autodesk.Revit.DB.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public enum RevitAPIEventStatus { Cancelled = -1, Failed = 0, Succeeded = 1 }

    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    /// <summary>Stand-in: the elements that a committed transaction added and deleted (modifications are not tracked).</summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        readonly ICollection<ElementId> added, deleted;
        internal DocumentChangedEventArgs(ICollection<ElementId> added, ICollection<ElementId> deleted) { this.added = added; this.deleted = deleted; }
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => deleted.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => new List<ElementId>();
    }
}
