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
        internal Autodesk.Revit.UI.UIDocument activeUIDocument;
        /// <summary>Stand-in: a setting of the host; empty when no shared-parameters file is set.</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>Stand-in: the template is a stand-in model file; the new project holds its elements and is not yet saved.</summary>
        public Autodesk.Revit.DB.Document NewProjectDocument(string templateFileName)
        {
            if (!System.IO.File.Exists(templateFileName))
                throw new Autodesk.Revit.Exceptions.FileNotFoundException("The template file " + templateFileName + " does not exist.");
            var document = Autodesk.Revit.DB.Document.Load(templateFileName);
            document.MakeUntitled();
            document.Application = this;
            return document;
        }

        /// <summary>Stand-in: the user's Revit folder under the application-data folder, named after the product.</summary>
        public string CurrentUsersDataFolderPath =>
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit", VersionName ?? "");

        public event EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<Autodesk.Revit.DB.Events.DocumentChangedEventArgs> DocumentChanged;
        /// <summary>Stand-in: raised by no transaction, since the stand-in posts no failures.</summary>
        public event EventHandler<Autodesk.Revit.DB.Events.FailuresProcessingEventArgs> FailuresProcessing;

        /// <summary>Revit's short curve tolerance (feet).</summary>
        public double ShortCurveTolerance => 0.00256026;

        /// <summary>Stand-in: the add-in whose code is running; the host names none, so it is the empty id.</summary>
        public Autodesk.Revit.DB.AddInId ActiveAddInId { get; set; } = new Autodesk.Revit.DB.AddInId(Guid.Empty);

        internal void OnDocumentChanged(Autodesk.Revit.DB.Events.DocumentChangedEventArgs args) => DocumentChanged?.Invoke(this, args);

        /// <summary>Stand-in: opens a model file of the stand-in's own format (a family file holds its types and parameters).</summary>
        public Autodesk.Revit.DB.Document OpenDocumentFile(string fileName)
        {
            var document = Autodesk.Revit.DB.Document.Load(fileName);
            document.Application = this;
            return document;
        }

        /// <summary>Stand-in: the host raises DocumentClosing before it closes a document.</summary>
        public void OnDocumentClosing(Autodesk.Revit.DB.Document document) =>
            DocumentClosing?.Invoke(document, new Autodesk.Revit.DB.Events.DocumentClosingEventArgs(document));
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
