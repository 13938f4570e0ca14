// Part of the stand-in for Revit's API: the document event arguments (Autodesk.Revit.DB.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    /// <summary>Stand-in: the elements that a committed transaction added.</summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        readonly ICollection<ElementId> added;
        internal DocumentChangedEventArgs(ICollection<ElementId> added) { this.added = added; }
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
    }
}
