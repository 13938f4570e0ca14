/*
 * Tests how the add-ins start, and the pieces shared by every command. The first test runs
 * RevitHost.exe as a separate mono process with both manifests and reads its standard output. The
 * other tests start an in-process host through AddIns.Start. They check that RevitToolBox's
 * document manager tracks the host's active model and that RevitCommandBase limits commands to
 * open project documents. They also cover the help window and the keyboard shortcut lookup that
 * RevitShortCutManage does through the products file named by REVIT_PRODUCTS_FILE.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPLAT.RAC;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostStartsBothAddInsFromTheirManifestsWithTheShippedSettings()
        {
            // The host runs from AddIns.Folder with both manifests as arguments. UseShellExecute
            // must be false for standard output to be redirected.
            var start = new ProcessStartInfo("mono", "RevitHost.exe JALNENIA.BIM.RevitCommonLib.addin JALNENIA.BIM.RevitToolBox.addin")
            {
                WorkingDirectory = AddIns.Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process host = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child process while the test waits on it.
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Assert.Contains("OnStartup JALNENIA.BIM.RevitToolBox.CommonApp: Succeeded", output);
                Assert.Contains("OnStartup JALNENIA.BIM.RevitCommonLib.CommonApp: Succeeded", output);
                Assert.Contains("command JALNENIA.BIM.RevitCommonLib.CommandHelp", output);
                Assert.Contains("OnShutdown JALNENIA.BIM.RevitToolBox.CommonApp: Succeeded", output);
                // Every expected OnStartup, command and OnShutdown line appears in the output, and
                // the exit code is zero.
                Assert.Equal(0, host.ExitCode);
            }
        }

        [Fact]
        public void DocumentManagerFollowsTheHostsActiveModel()
        {
            var host = AddIns.Start();
            // The manager lives in CommonApp's private static field "mgr" and is read by
            // reflection, so renaming that field breaks this test.
            var mgr = (CDocumentManager)typeof(RevitToolBox.CommonApp).GetField("mgr", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Same(host.Document(), mgr.GetActiveModel());
            Assert.True(host.Shutdown());
        }

        [Fact]
        public void DocumentManagerWithoutModelSaysWhy()
        {
            // A manager created without a running host has no model to return, and it must explain
            // why in LastError.
            var mgr = new CDocumentManager();
            Assert.Null(mgr.GetActiveModel());
            Assert.False(string.IsNullOrEmpty(mgr.LastError));
        }

        /// <summary>
        /// A command that does nothing, so that the base class's IsCommandAvailable can be checked
        /// on its own.
        /// </summary>
        class Probe : RevitCommandBase
        {
            public override Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) => Result.Succeeded;
        }

        [Fact]
        public void CommandsNeedAnOpenProjectDocument()
        {
            var host = AddIns.Start();
            var probe = new Probe();
            // The host's default document is a project, so the command is available.
            Assert.True(probe.IsCommandAvailable(host.UIApplication, new Autodesk.Revit.DB.CategorySet()));

            string family = Path.GetTempFileName();
            File.WriteAllText(family, "<model title=\"Family1\" family=\"true\" />");
            // A family document makes the command unavailable, and so does having no document at
            // all, as the next step shows.
            host.UIApplication.ActiveUIDocument = new UIDocument(Autodesk.Revit.DB.Document.Load(family));
            Assert.False(probe.IsCommandAvailable(host.UIApplication, new Autodesk.Revit.DB.CategorySet()));

            host.UIApplication.ActiveUIDocument = null;
            Assert.False(probe.IsCommandAvailable(host.UIApplication, new Autodesk.Revit.DB.CategorySet()));
            // Help stays available without a document.
            Assert.Equal(Result.Succeeded, host.Run("CommandHelp"));
            // Closing every open form keeps the help window from carrying over into later tests.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
        }

        [Fact]
        public void HelpCommandRunsFromTheHostAndOpensTheHelpWindow()
        {
            var host = AddIns.Start();
            string text = null;
            // The handler keeps the text of the window's first control. The loop below pumps
            // messages for up to 100 × 20 ms until the handler has run.
            AddIns.Answer<Form>(form => { text = form.Controls[0].Text; form.Close(); });
            Assert.Equal(Result.Succeeded, host.Run("CommandHelp"));
            for (int i = 0; i < 100 && text == null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.Contains("CallLevel", text);
            Assert.Contains("CommandHelp: Succeeded", host.Out.ToString());
        }

        [Fact]
        public void ShortcutComesFromTheKeyboardFileOfTheInstalled2017Product()
        {
            string revit = Path.Combine(Path.GetTempPath(), "Revit2017-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(revit, "UI"));
            // "LL#LV" holds two shortcuts, and the lookup returns only the first, "LL".
            File.WriteAllText(Path.Combine(revit, "UI", "RevitKeyboardShortcuts.xml"),
                "<Shortcuts><ShortcutItem CommandId=\"ID_OBJECTS_WALL\" Shortcuts=\"WA\" />" +
                "<ShortcutItem CommandId=\"CustomCtrl_%CustomCtrl_%JALNENIA%Arch%CallLevel\" Shortcuts=\"LL#LV\" /></Shortcuts>");
            string products = Path.Combine(revit, "RevitProducts.xml");
            // Revit 2016 points at a folder that does not exist, and Revit 2017 points at the temp
            // install. The lookup must use the 2017 entry.
            File.WriteAllText(products, "<products><product name=\"Autodesk Revit 2016\" version=\"Revit2016\" installLocation=\"/nowhere\" />" +
                "<product name=\"Autodesk Revit 2017\" version=\"Revit2017\" installLocation=\"" + revit + "\" /></products>");
            try
            {
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", products);
                Assert.Equal("LL", RevitShortCutManage.GetShortCutCmd("CustomCtrl_CallLevel"));
                Assert.Equal("WA", RevitShortCutManage.GetShortCutCmd("ID_OBJECTS_WALL"));
                // An unknown command, an empty name and a null name all give an empty string
                // rather than an exception.
                Assert.Equal("", RevitShortCutManage.GetShortCutCmd("CallUnknown"));
                Assert.Equal("", RevitShortCutManage.GetShortCutCmd(""));
                Assert.Equal("", RevitShortCutManage.GetShortCutCmd(null));

                // With only a 2016 entry, even though it points at the same folder, the lookup
                // finds nothing, so only the 2017 product's keyboard file is read.
                File.WriteAllText(products, "<products><product name=\"Autodesk Revit 2016\" version=\"Revit2016\" installLocation=\"" + revit + "\" /></products>");
                Assert.Equal("", RevitShortCutManage.GetShortCutCmd("CallLevel"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", null);
            }
        }
    }
}
