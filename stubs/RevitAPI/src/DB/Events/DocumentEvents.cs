// Part of the stand-in for Revit's API: the document event arguments (Autodesk.Revit.DB.Events).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    /// <summary>Raised by the stand-in when a transaction commits: the elements it added and deleted (the stand-in tracks no modifications).</summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        readonly ICollection<ElementId> added, deleted;

        public DocumentChangedEventArgs(Document document, ICollection<ElementId> added, ICollection<ElementId> deleted)
        {
            Document = document;
            this.added = added;
            this.deleted = deleted;
        }

        public Document GetDocument() => Document;
        Document Document { get; }
        public ICollection<ElementId> GetAddedElementIds() => new List<ElementId>(added);
        public ICollection<ElementId> GetDeletedElementIds() => new List<ElementId>(deleted);
        public ICollection<ElementId> GetModifiedElementIds() => new List<ElementId>();
    }
}
