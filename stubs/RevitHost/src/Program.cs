// Part of the host example: the command line, a thin wrapper over Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.RevitAddIns;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string model = null, picks = null, save = null, select = null, sharedParameters = null;
            var manifests = new List<string>();
            var commands = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--model" && i + 1 < args.Length) model = args[++i];
                else if (args[i] == "--picks" && i + 1 < args.Length) picks = args[++i];
                else if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
                else if (args[i] == "--select" && i + 1 < args.Length) select = args[++i];
                else if (args[i] == "--shared-parameters" && i + 1 < args.Length) sharedParameters = args[++i];
                else if (args[i].EndsWith(".addin", StringComparison.OrdinalIgnoreCase)) manifests.Add(args[i]);
                else if (args[i].StartsWith("--")) return Usage();
                else commands.Add(args[i]);
            }
            // Like Revit, with no manifest named it loads those in the add-in folders of the installed product it is.
            if (manifests.Count == 0) manifests.AddRange(InstalledManifests());
            if (manifests.Count == 0) return Usage();

            var host = new Host(model);
            if (sharedParameters != null) host.UIApplication.Application.SharedParametersFilename = System.IO.Path.GetFullPath(sharedParameters);
            if (picks != null) PickQueue.Load(picks);
            // The user's selection before the first command: element ids separated by commas.
            if (select != null)
                host.UIApplication.ActiveUIDocument.Selection.SetElementIds(
                    select.Split(',').Select(id => new Autodesk.Revit.DB.ElementId(int.Parse(id))).ToList());
            foreach (string m in manifests) host.LoadManifest(m);
            bool ok = host.Startup();
            // Unlike Revit, where the user starts a command from its interface, every command
            // named on the command line runs here in the given order. `&=` on a bool does not
            // short-circuit, so a failed command does not stop later ones; it only makes the exit
            // code 1.
            foreach (string c in commands) ok &= host.Run(c) == Result.Succeeded;
            // Like Revit, the host keeps running while a window that a command left open is shown.
            while (System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                System.Windows.Forms.Application.DoEvents();
                host.Idle();
                System.Threading.Thread.Sleep(20);
            }
            if (save != null)
            {
                host.UIApplication.ActiveUIDocument.Document.SaveModel(save);
                Console.WriteLine("saved " + save);
            }
            ok &= host.Shutdown();
            return ok ? 0 : 1;
        }

        static IEnumerable<string> InstalledManifests()
        {
            string folder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar);
            return RevitProductUtility.GetAllInstalledRevitProducts()
                .Where(p => p.InstallLocation != "" && Path.GetFullPath(p.InstallLocation).TrimEnd(Path.DirectorySeparatorChar) == folder)
                .SelectMany(p => new[] { p.AllUsersAddInFolder, p.CurrentUserAddInFolder }).Distinct()
                .Where(Directory.Exists).SelectMany(f => Directory.GetFiles(f, "*.addin"));
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: RevitHost [<file.addin>...] [--model file] [--picks file] [--select id,id] [--save file] [--shared-parameters file] [Command ...]");
            return 2;
        }
    }
}
