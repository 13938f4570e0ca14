// Part of the stand-in for Revit's API: the document event arguments (Autodesk.Revit.DB.Events).
using System;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}
