// Part of the stand-in for Revit's API: the UI session objects (UIApplication, UIDocument, UIControlledApplication).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; }

        /// <summary>The setter is the stand-in's: the host makes a document active. Every UIApplication of the session sees it.</summary>
        public UIDocument ActiveUIDocument
        {
            get { return Application.activeUIDocument; }
            set
            {
                Application.activeUIDocument = value;
                if (value != null) { value.Document.Application = Application; value.Application = this; }
            }
        }

        /// <summary>Stand-in: the commands posted, in order, for the host to read.</summary>
        public List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();

        public void PostCommand(RevitCommandId commandId) => PostedCommands.Add(commandId);

        public bool CanPostCommand(RevitCommandId commandId) => commandId != null;

        /// <summary>Stand-in: the main window's place on the screen, which the host may set.</summary>
        public Rectangle MainWindowExtents { get; set; } = new Rectangle(0, 0, 1280, 800);
        /// <summary>Stand-in: the host has no native main window, so this stays IntPtr.Zero unless the host sets one.</summary>
        public IntPtr MainWindowHandle { get; set; } = IntPtr.Zero;

        public event EventHandler<Events.IdlingEventArgs> Idling;

        public event EventHandler<Events.ViewActivatedEventArgs> ViewActivated;

        /// <summary>Stand-in: makes the view active, as the user switching views does, and tells the ViewActivated handlers.</summary>
        public void ActivateView(View view)
        {
            var previous = ActiveUIDocument.ActiveView;
            ActiveUIDocument.RequestViewChange(view);
            ViewActivated?.Invoke(this, new Events.ViewActivatedEventArgs(view.Document, previous, view));
        }

        /// <summary>Stand-in: the host's idle turn; runs the external events raised so far, then the Idling handlers.</summary>
        public void RunPendingExternalEvents()
        {
            foreach (var e in ExternalEvent.Pending.ToList())
            {
                ExternalEvent.Pending.Remove(e);
                e.Run(this);
            }
            Idling?.Invoke(this, new Events.IdlingEventArgs());
        }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(this);
        }

        public Document Document { get; }
        public UIApplication Application { get; internal set; }
        public Selection.Selection Selection { get; }

        public View ActiveView
        {
            get { return Document.ActiveView; }
            set { Document.SetActiveView(value); }
        }

        /// <summary>Stand-in: the view becomes active at once.</summary>
        public void RequestViewChange(View view) => Document.SetActiveView(view);

        /// <summary>Stand-in: the elements last zoomed to by ShowElements.</summary>
        public ICollection<ElementId> ShownElementIds { get; private set; } = new List<ElementId>();

        public void ShowElements(ICollection<ElementId> elementIds)
        {
            if (elementIds.Any(id => Document.GetElement(id) == null))
                throw new Exceptions.ArgumentException("An element of elementIds does not exist in the document.");
            ShownElementIds = elementIds.ToList();
        }

        public void ShowElements(ElementId elementId) => ShowElements(new List<ElementId> { elementId });

        /// <summary>Stand-in: there is no window to redraw.</summary>
        public void RefreshActiveView() { }
    }

    public class UIControlledApplication
    {
        internal const string AddInsTab = "Add-Ins";

        /// <summary>Stand-in: the host makes the session.</summary>
        public UIControlledApplication(ControlledApplication application) { ControlledApplication = application; }

        public ControlledApplication ControlledApplication { get; }

        public event EventHandler<Events.ViewActivatedEventArgs> ViewActivated;

        /// <summary>Stand-in: the host calls it when a view of a document becomes active.</summary>
        public void OnViewActivated(View previous, View current)
        {
            ViewActivated?.Invoke(this, new Events.ViewActivatedEventArgs(current.Document, previous, current));
        }

        /// <summary>Stand-in: the tabs created, in order.</summary>
        public List<string> RibbonTabs { get; } = new List<string>();

        /// <summary>Stand-in: the panels created, in order.</summary>
        public List<RibbonPanel> RibbonPanels { get; } = new List<RibbonPanel>();

        public void CreateRibbonTab(string tabName)
        {
            if (tabName == AddInsTab || RibbonTabs.Contains(tabName))
                throw new Exceptions.ArgumentException("A tab with the name " + tabName + " already exists.");
            RibbonTabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(AddInsTab, panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (GetRibbonPanels(tabName).Any(p => p.Name == panelName))
                throw new Exceptions.ArgumentException("A panel with the name " + panelName + " already exists in tab " + tabName + ".");
            var panel = new RibbonPanel(tabName, panelName);
            RibbonPanels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            if (tabName != AddInsTab && !RibbonTabs.Contains(tabName))
                throw new Exceptions.ArgumentException("The tab " + tabName + " does not exist.");
            return RibbonPanels.Where(p => p.TabName == tabName).ToList();
        }
    }

    namespace Events
    {
        public class ViewActivatedEventArgs : EventArgs
        {
            public ViewActivatedEventArgs(Document document, View previousActiveView, View currentActiveView)
            {
                Document = document;
                PreviousActiveView = previousActiveView;
                CurrentActiveView = currentActiveView;
            }

            public Document Document { get; }
            public View PreviousActiveView { get; }
            public View CurrentActiveView { get; }
            /// <summary>Stand-in: a view change always succeeds.</summary>
            public Autodesk.Revit.DB.Events.RevitAPIEventStatus Status => Autodesk.Revit.DB.Events.RevitAPIEventStatus.Succeeded;
        }
    }
}
