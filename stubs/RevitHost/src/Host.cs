// Part of the host example: plays Revit's part for add-ins (reads manifests, starts applications, runs commands).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.RevitAddIns;

namespace RevitHost
{
    public class Host
    {
        /// <summary>
        /// Every application and command sees this fixed version name and number, whatever the
        /// actual Revit version the add-in targets.
        /// </summary>
        public const string VersionName = "Autodesk Revit 2017", VersionNumber = "2017";
        static readonly List<string> folders = new List<string>();
        readonly List<RevitAddInApplication> applications = new List<RevitAddInApplication>();
        readonly List<RevitAddInCommand> commands = new List<RevitAddInCommand>();
        readonly List<KeyValuePair<string, IExternalApplication>> started = new List<KeyValuePair<string, IExternalApplication>>();

        static Host() { AppDomain.CurrentDomain.AssemblyResolve += Resolve; }

        /// <summary>A session on the model file, or on a new project document when modelPath is null.</summary>
        public Host(string modelPath = null)
        {
            UIApplication = new UIApplication(new Application(VersionName, VersionNumber));
            UIApplication.ActiveUIDocument = new UIDocument(modelPath == null ? new Document() : Document.Load(modelPath));
            UIControlledApplication = new UIControlledApplication(new ControlledApplication(VersionName, VersionNumber));
        }

        public UIApplication UIApplication { get; }
        public UIControlledApplication UIControlledApplication { get; }
        public TextWriter Out { get; set; } = Console.Out;

        public void LoadManifest(string path)
        {
            RevitAddInManifest m = AddInManifestUtility.GetRevitAddInManifest(path);
            lock (folders) folders.Add(Path.GetDirectoryName(Path.GetFullPath(path)));
            applications.AddRange(m.AddInApplications);
            commands.AddRange(m.AddInCommands);
        }

        /// <summary>Calls OnStartup of each application entry; true when all succeeded.</summary>
        public bool Startup()
        {
            bool ok = true;
            foreach (var a in applications)
            {
                Result r = Result.Failed;
                try
                {
                    var app = (IExternalApplication)Activator.CreateInstance(Assembly.LoadFrom(a.Assembly).GetType(a.FullClassName, true));
                    r = app.OnStartup(UIControlledApplication);
                    if (r == Result.Succeeded) started.Add(new KeyValuePair<string, IExternalApplication>(a.FullClassName, app));
                }
                catch (Exception e) { Out.WriteLine(Unwrap(e)); }
                Out.WriteLine("OnStartup " + a.FullClassName + ": " + r);
                ok &= r == Result.Succeeded;
            }
            foreach (string c in CommandClassNames()) Out.WriteLine("command " + c);
            // The document opens after the applications have started, and its view becomes active.
            View view = UIApplication.ActiveUIDocument?.Document.ActiveView;
            if (view != null) UIControlledApplication.OnViewActivated(null, view);
            return ok;
        }

        /// <summary>The commands of the manifests and of the push buttons the applications put on the ribbon.</summary>
        public IEnumerable<string> CommandClassNames() =>
            commands.Select(c => c.FullClassName)
                .Concat(PushButtons().Select(b => b.ClassName)).Distinct();

        public Result Run(string commandName)
        {
            string message;
            return Run(commandName, out message);
        }

        /// <summary>Runs a command as Revit does: availability, then Execute; not Succeeded rolls back its changes.</summary>
        public Result Run(string commandName, out string message)
        {
            message = "";
            UIApplication.PostedCommands.Clear();
            Type type = FindCommand(commandName);
            if (type == null)
            {
                message = "no such command";
                Out.WriteLine(commandName + ": " + message);
                return Result.Failed;
            }
            UIDocument uidoc = UIApplication.ActiveUIDocument;
            Document doc = uidoc?.Document;
            object command;
            Result r;
            TransactionGroup group = null;
            Transaction auto = null;
            try
            {
                command = Activator.CreateInstance(type);
                var availability = command as IExternalCommandAvailability;
                // Availability is asked of the command class itself when it implements the
                // interface, and an unavailable command answers Cancelled. The
                // AvailabilityClassName of a manifest entry or push button is not used, whereas
                // Revit asks the class named there.
                if (availability != null && !availability.IsCommandAvailable(UIApplication, SelectedCategories(uidoc)))
                {
                    message = "not available";
                    Out.WriteLine(commandName + ": not available");
                    return Result.Cancelled;
                }
                if (doc != null) { group = new TransactionGroup(doc, commandName); group.Start(); }
                if (doc != null && type.GetCustomAttribute<TransactionAttribute>()?.Mode == TransactionMode.Automatic)
                {
                    auto = new Transaction(doc, commandName);
                    auto.Start();
                }
                var data = new ExternalCommandData { Application = UIApplication, View = doc?.ActiveView };
                r = ((IExternalCommand)command).Execute(data, ref message, new ElementSet());
            }
            catch (Exception e)
            {
                e = Unwrap(e);
                Out.WriteLine(e);
                r = Result.Failed;
                message = e.GetType().FullName + ": " + e.Message;
            }
            if (auto != null && auto.GetStatus() == TransactionStatus.Started)
            {
                if (r == Result.Succeeded) auto.Commit(); else auto.RollBack();
            }
            if (r == Result.Succeeded && doc != null && doc.IsModifiable)
            {
                r = Result.Failed;
                message = "a transaction was left open";
            }
            if (group != null) { if (r == Result.Succeeded) group.Assimilate(); else group.RollBack(); }
            // One idle turn follows each command, and the Idling handlers run once per Run,
            // whereas Revit raises Idling repeatedly while it is idle.
            Idle();
            Out.WriteLine(commandName + ": " + r);
            if (!string.IsNullOrEmpty(message)) Out.WriteLine("  message: " + message);
            // Posted commands are only printed and never run; Revit would run a posted command
            // once the external command has returned.
            foreach (RevitCommandId id in UIApplication.PostedCommands) Out.WriteLine("  posted " + id.Name);
            if (doc != null) ListElements(doc);
            return r;
        }

        /// <summary>Revit's idle turn, after a command and while its windows are open: runs the external events raised so far; a handler's exception is printed.</summary>
        public void Idle()
        {
            try { UIApplication.RunPendingExternalEvents(); }
            catch (Exception e) { Out.WriteLine(Unwrap(e)); }
        }

        /// <summary>Calls OnShutdown of each started application; true when all succeeded.</summary>
        public bool Shutdown()
        {
            bool ok = true;
            foreach (var a in started)
            {
                Result r = Result.Failed;
                try { r = a.Value.OnShutdown(UIControlledApplication); }
                catch (Exception e) { Out.WriteLine(Unwrap(e)); }
                Out.WriteLine("OnShutdown " + a.Key + ": " + r);
                ok &= r == Result.Succeeded;
            }
            started.Clear();
            return ok;
        }

        void ListElements(Document doc)
        {
            var all = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Concat(new FilteredElementCollector(doc).WhereElementIsElementType()).OrderBy(e => e.Id.IntegerValue).ToList();
            if (all.Count > 40) Out.WriteLine("  " + all.Count + " elements");
            else foreach (Element e in all) Out.WriteLine("  " + e.Id + " " + e.GetType().Name + " " + e.Name);
        }

        IEnumerable<PushButton> PushButtons() =>
            UIControlledApplication.RibbonPanels.SelectMany(p => p.GetItems()).OfType<PushButton>();

        Type FindCommand(string name)
        {
            var paths = applications.Select(a => a.Assembly).Concat(commands.Select(c => c.Assembly))
                .Concat(PushButtons().Select(b => b.AssemblyName)).Where(File.Exists).Distinct();
            foreach (string path in paths)
                foreach (Type t in Types(Assembly.LoadFrom(path)))
                    if ((t.FullName == name || t.Name == name) && !t.IsAbstract && typeof(IExternalCommand).IsAssignableFrom(t))
                        return t;
            return null;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static CategorySet SelectedCategories(UIDocument uidoc)
        {
            var set = new CategorySet();
            if (uidoc == null) return set;
            foreach (ElementId id in uidoc.Selection.GetElementIds())
            {
                Category c = uidoc.Document.GetElement(id)?.Category;
                if (c != null) set.Insert(c);
            }
            return set;
        }

        static Exception Unwrap(Exception e) => e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;

        static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            if (loaded != null) return loaded;
            lock (folders)
                foreach (string folder in folders)
                    foreach (string ext in new[] { ".dll", ".exe" })
                        if (File.Exists(Path.Combine(folder, name + ext))) return Assembly.LoadFrom(Path.Combine(folder, name + ext));
            return null;
        }
    }
}
