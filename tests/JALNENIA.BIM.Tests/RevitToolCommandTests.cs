/*
 * Tests that the command classes of RevitCommonLib and RevitToolBox behave as expected when run by
 * class name inside the RevitHost test host. Some tests run on the host's default document from
 * AddIns.Start(). Others run on the small XML model in Model, written to a temp file by
 * StartOnModel. Results are checked through the host's document, its list of posted commands and
 * its Out log. Show3D runs in a separate application domain based in the add-ins folder, and
 * assertion failures come back from it as text. Tests that set the process-wide
 * REVIT_PRODUCTS_FILE variable clear it again in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Application = System.Windows.Forms.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.UI;
using RevitHost;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>
    /// RevitCommonLib's commands that start Revit's own tools, and show all, unlock all, isolate in 3D, auto-save setup.
    /// </summary>
    public class RevitToolCommandTests
    {
        // A plan (2) hiding a wall and the grid, a 3D view type, a pinned wall, a masking region and a plain filled region in the plan.
        const string Model = @"<model title=""C34"" family=""false"" activeView=""2"">
  <element id=""1"" class=""Level"" name=""Level 1"" />
  <element id=""2"" class=""ViewPlan"" name=""Level 1"" level=""1"" hidden=""10 12"" />
  <element id=""3"" class=""ViewFamilyType"" name=""3D View"" viewFamily=""ThreeDimensional"" />
  <element id=""10"" class=""Wall"" level=""1"" pinned=""true""><curve kind=""line"" x0=""0"" y0=""0"" z0=""0"" x1=""20"" y1=""0"" z1=""0"" /></element>
  <element id=""11"" class=""Wall"" level=""1""><curve kind=""line"" x0=""20"" y0=""0"" z0=""0"" x1=""20"" y1=""20"" z1=""10"" /></element>
  <element id=""12"" class=""Grid"" name=""A""><curve kind=""line"" x0=""0"" y0=""-5"" z0=""0"" x1=""0"" y1=""25"" z1=""0"" /></element>
  <element id=""20"" class=""FilledRegion"" view=""2"" masking=""true"" />
  <element id=""21"" class=""FilledRegion"" view=""2"" masking=""false"" />
</model>";

        /// <summary>
        /// Path.GetTempFileName gives a new file on each call, so every test that starts on Model
        /// gets its own copy and no test sees another's edits.
        /// </summary>
        static Host StartOnModel()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Model);
            return AddIns.Start(path);
        }

        /// <summary>
        /// Returns whatever GetElement gives for the integer id, so a deleted element comes back as
        /// null, as the ShowAll test expects for the masking region.
        /// </summary>
        static Element E(Host host, int id) => host.Document().GetElement(new ElementId(id));

        [Fact]
        public void DimensionAndRoomCommandsPostRevitsOwnTools()
        {
            // No path is given, so the host opens its default document rather than Model.
            var host = AddIns.Start();
            // Each entry is "command class, Revit command it should post", split on the single
            // space at the foreach below.
            var tools = new[]
            {
                "CallRevitDimAlign AlignedDimension", "CallRevitDimAngle AngularDimension", "CallRevitDimArc RadialDimension",
                "CallRevitDimDia DiameterDimension", "CallRevitDimXianXing LinearDimension", "CallRevitDrawRoom Room", "CallRevitDrawRoomTag RoomTag",
            };
            foreach (string[] t in tools.Select(t => t.Split(' ')))
            {
                Assert.Equal(Result.Succeeded, host.Run(t[0]));
                // The expected list has one item after every loop turn, so the posted list must
                // hold only the latest run's command and not those of earlier turns.
                Assert.Equal(new[] { t[1] }, host.UIApplication.PostedCommands.Select(c => c.Name));
            }
            // The Out log records each posting by name, here the last one in the table.
            Assert.Contains("posted RoomTag", host.Out.ToString());
        }

        [Fact]
        public void ToolCommandsLookUpTheShortcutThenOpenRevitsCommandDialog()
        {
            string revit = Path.Combine(Path.GetTempPath(), "Revit2017-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(revit, "UI"));
            File.WriteAllText(Path.Combine(revit, "UI", "RevitKeyboardShortcuts.xml"),
                "<Shortcuts><ShortcutItem CommandId=\"CustomCtrl_%CustomCtrl_%JALNENIA%Arch%CallLevel\" Shortcuts=\"LL\" /></Shortcuts>");
            string products = Path.Combine(revit, "RevitProducts.xml");
            // The products list gives that folder as the installLocation of version Revit2017, and
            // REVIT_PRODUCTS_FILE is set to it further down.
            File.WriteAllText(products, "<products><product name=\"Autodesk Revit 2017\" version=\"Revit2017\" installLocation=\"" + revit + "\" /></products>");
            var host = StartOnModel();
            // The Dim and DrawRoom commands are tested above, and the count of 30 pins how many
            // other CallRevit classes exist, so adding or removing one changes this test.
            var commands = typeof(RevitCommandBase).Assembly.LoadableTypes()
                .Where(t => t.Name.StartsWith("CallRevit") && !t.Name.StartsWith("CallRevitDim") && !t.Name.StartsWith("CallRevitDrawRoom")).ToList();
            Assert.Equal(30, commands.Count);
            try
            {
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", products);
                // The bare name "CallLevel" resolves to the shortcut stored under the longer
                // CustomCtrl command id.
                Assert.Equal("LL", RevitShortCutManage.GetShortCutCmd("CallLevel"));
                foreach (Type c in commands)
                {
                    string message;
                    // Revit's main window and command dialog can't be had here: the command stops after posting ID_EDIT_COMMAND.
                    Assert.Equal(Result.Failed, host.Run(c.Name, out message));
                    Assert.Equal(new[] { "ID_EDIT_COMMAND" }, host.UIApplication.PostedCommands.Select(p => p.Name));
                }
            }
            finally
            {
                // Cleared in finally so that later tests in this process do not read the temp
                // products file.
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", null);
            }
            // Model declares eight elements, so a count of 8 after every tool command has run
            // shows that none of them added or removed an element.
            Assert.Equal(8, new FilteredElementCollector(host.Document()).OwnershipFilter().GetElementCount());
        }

        [Fact]
        public void EveryCommandClassIsInTheManifest()
        {
            var host = AddIns.Start();
            var names = host.CommandClassNames().ToList();
            // Every concrete IExternalCommand in RevitCommonLib's assembly must be listed by full
            // name in the loaded manifests, or this test fails.
            foreach (Type t in typeof(RevitCommandBase).Assembly.LoadableTypes().Where(t => typeof(IExternalCommand).IsAssignableFrom(t) && !t.IsAbstract))
                Assert.Contains(t.FullName, names);
        }

        [Fact]
        public void ShowAllUnhidesEverythingAndDeletesTheMaskingRegions()
        {
            var host = StartOnModel();
            // Element 2 is the plan whose hidden list names wall 10 and grid 12.
            var plan = (View)E(host, 2);
            Assert.True(E(host, 10).IsHidden(plan));
            Assert.Equal(Result.Succeeded, host.Run("ShowAllCommand"));
            Assert.False(E(host, 10).IsHidden(plan));
            Assert.False(E(host, 12).IsHidden(plan));
            // Region 20 is the masking one and must be deleted, while the plain region 21 stays.
            Assert.Null(E(host, 20));
            Assert.NotNull(E(host, 21));
            // ShowAll only unhides elements: wall 10 keeps its pin.
            Assert.True(E(host, 10).Pinned);
        }

        [Fact]
        public void UnlockAllUnpinsEveryElement()
        {
            var host = StartOnModel();
            Assert.Equal(Result.Succeeded, host.Run("UnlockAllCommand"));
            Assert.False(E(host, 10).Pinned);
            // UnlockAll only unpins elements: wall 10 is still hidden in the plan.
            Assert.True(E(host, 10).IsHidden((View)E(host, 2)));
        }

        /// <summary>
        /// Runs the check in an application domain based in the test folder, as Revit's program folder holds the
        /// selection sets that HandleAllCommand reads from the domain's base folder.
        /// </summary>
        static void InRevitFolder(Action check)
        {
            // ApplicationBase ends with a separator so that it names the add-ins folder itself.
            var domain = AppDomain.CreateDomain("Revit", null, new AppDomainSetup { ApplicationBase = AddIns.Folder + Path.DirectorySeparatorChar });
            try
            {
                // The check is a static method, so it can be stored in domain data and called
                // through RunCheck by DoCallBack inside the new domain.
                domain.SetData("check", check);
                domain.DoCallBack(RunCheck);
                var failure = (string)domain.GetData("failure");
                // A stored failure is raised again as an xUnit failure here. The domain is
                // unloaded in finally whether the check passed or not.
                if (failure != null) throw new Xunit.Sdk.XunitException(failure);
            }
            finally { AppDomain.Unload(domain); }
        }

        // Assertion failures can't cross domains: their text does.
        static void RunCheck()
        {
            // Any exception from the check is caught and stored as its full text under "failure",
            // which InRevitFolder reads back.
            try { ((Action)AppDomain.CurrentDomain.GetData("check"))(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        [Fact]
        public void Show3DIsolatesTheCurrentSetInItsOwn3DViewMadeOnceThenReused() => InRevitFolder(Show3DInRevitFolder);

        static void Show3DInRevitFolder()
        {
            // RevitToolBox's start needs the test runner's entry assembly, which this domain has not: RevitCommonLib's own start will do.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Model);
            // Only RevitCommonLib's manifest is loaded, and Startup must succeed before the
            // command can be run.
            var host = new Host(path) { Out = new StringWriter() };
            host.LoadManifest(Path.Combine(AddIns.Folder, "JALNENIA.BIM.RevitCommonLib.addin"));
            Assert.True(host.Startup());
            Assert.Equal(Result.Succeeded, host.Run("Show3DCommand"));
            var views = new FilteredElementCollector(host.Document()).OfClass(typeof(View3D)).ToElements();
            // Assert.Single means exactly one View3D exists after the first run, and it is named
            // from the resource string.
            var v3d = (View3D)Assert.Single(views);
            Assert.Equal(Resource_Zh_CN.Show3DCommand_NameOf3DView, v3d.Name);
            Assert.Same(v3d, host.Document().ActiveView);
            // The current set "建筑" holds the walls, not the grid: the walls are isolated in the 3D view and selected there.
            Assert.True(v3d.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, new ElementId(10)));
            Assert.False(v3d.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, new ElementId(12)));
            // Walls 10 and 11 are the elements shown and selected in the 3D view.
            Assert.Equal(new[] { 10, 11 }, host.UIApplication.ActiveUIDocument.ShownElementIds.Select(i => i.IntegerValue));
            // The eye stands 10 left of the walls' box, 10 below its top and 40 above its bottom.
            Assert.True(new XYZ(-10, 10, 40).IsAlmostEqualTo(v3d.GetOrientation().EyePosition));

            // A second run must find and reuse the named view: the collector still holds one
            // View3D, and it is the same instance.
            Assert.Equal(Result.Succeeded, host.Run("Show3DCommand"));
            Assert.Same(v3d, Assert.Single(new FilteredElementCollector(host.Document()).OfClass(typeof(View3D)).ToElements()));
        }

        [Fact]
        public void Show3DWithoutA3DViewTypeFailsWithItsMessageAndChangesNothing()
        {
            // The default document has no 3D view family type, so the command fails with
            // HandleElements_Failed and no View3D is created.
            var host = AddIns.Start();
            string message;
            Assert.Equal(Result.Failed, host.Run("Show3DCommand", out message));
            Assert.Equal(Str.HandleElements_Failed, message);
            Assert.Empty(new FilteredElementCollector(host.Document()).OfClass(typeof(View3D)).ToElements());
        }

        [Fact]
        public void AutoSaveSetupStopsAtTheRegistrationCheck()
        {
            var host = AddIns.Start();
            bool shown = false;
            // Answer sets a handler for a GeneralRulesSetupWindow, and the loop below pumps
            // messages for about 200 ms. The flag stays false, so the command returned Succeeded
            // without showing that window.
            AddIns.Answer<GeneralRulesSetupWindow>(w => { shown = true; w.Close(); });
            Assert.Equal(Result.Succeeded, host.Run("CommandAutoSaveFile"));
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.False(shown);
        }
    }
}
