using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using RevitHost;

namespace JALNENIA.BIM.Tests
{
    /// <summary>
    /// Starts both add-ins from their manifests in the host, as Revit would, on a new project or a model file.
    /// </summary>
    public static class AddIns
    {
        public static string Folder => Path.GetDirectoryName(typeof(AddIns).Assembly.Location);

        /// <summary>
        /// The test runner's program folder is not the host's, so the add-in's settings go where
        /// CommonApp looks first: the user's own RevitToolBox.config, naming the shipped RegService.xml.
        /// </summary>
        static AddIns()
        {
            File.WriteAllText(Path.Combine(Application.UserAppDataPath, "RevitToolBox.config"),
                "<configuration><RegFile>" + Path.Combine(Folder, "RegService.xml") + "</RegFile></configuration>");
        }

        public static Host Start(string model = null)
        {
            Host host = new Host(model) { Out = new StringWriter() };
            host.LoadManifest(Path.Combine(Folder, "JALNENIA.BIM.RevitCommonLib.addin"));
            host.LoadManifest(Path.Combine(Folder, "JALNENIA.BIM.RevitToolBox.addin"));
            if (!host.Startup())
                throw new InvalidOperationException(host.Out.ToString());
            return host;
        }

        public static Document Document(this Host host) => host.UIApplication.ActiveUIDocument.Document;

        /// <summary>The assembly's types that load here: WPF windows, which Mono lacks, are left out.</summary>
        public static IEnumerable<Type> LoadableTypes(this Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>
        /// Runs action on each open form of type T once it shows, from a timer of the UI thread (a person's answer).
        /// </summary>
        public static void Answer<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        action((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }

    /// <summary>Answers every form that opens with the handler (a person at the screen) until disposed; the texts of the message boxes are kept.</summary>
    public sealed class Person : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 50 };
        readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public Person(Func<Form, bool> handler = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !seen.Add(form)) continue;
                    if (handler == null || !handler(form))
                    {
                        // Mono's message box draws its text; it keeps it in a private field.
                        Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string
                                     ?? string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }
}
