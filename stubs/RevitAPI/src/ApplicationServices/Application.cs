// Part of the stand-in for Revit's API: the session objects (Application, ControlledApplication).
using System;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType
    {
        Unknown, English_USA, German, Spanish, French, Italian, Dutch, Chinese_Simplified,
        Chinese_Traditional, Japanese, Korean, Russian, Czech, Polish, Hungarian, Brazilian_Portuguese
    }

    public class Application
    {
        /// <summary>Stand-in: the host makes the session.</summary>
        public Application(string versionName, string versionNumber)
        {
            VersionName = versionName;
            VersionNumber = versionNumber;
        }

        public string VersionName { get; }
        public string VersionNumber { get; }
        public LanguageType Language { get; set; } = LanguageType.English_USA;
        public string Username { get; set; } = Environment.UserName;
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();

        public event EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs> DocumentClosing;

        /// <summary>Stand-in: the host raises DocumentClosing before it closes a document.</summary>
        public void OnDocumentClosing(Autodesk.Revit.DB.Document document) =>
            DocumentClosing?.Invoke(document, new Autodesk.Revit.DB.Events.DocumentClosingEventArgs(document));

        public event EventHandler<Autodesk.Revit.DB.Events.DocumentChangedEventArgs> DocumentChanged;

        /// <summary>Stand-in: a committed transaction reports what it added and deleted.</summary>
        internal void OnDocumentChanged(Autodesk.Revit.DB.Events.DocumentChangedEventArgs args) => DocumentChanged?.Invoke(this, args);
    }

    public class ControlledApplication
    {
        /// <summary>Stand-in: the host makes the session.</summary>
        public ControlledApplication(string versionName, string versionNumber)
        {
            VersionName = versionName;
            VersionNumber = versionNumber;
        }

        public string VersionName { get; }
        public string VersionNumber { get; }
    }
}
