using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.CommonUI;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The family library (folder scan and cache, search, family parameters) and loading a family
    /// from the library. The library's windows are WPF, which Mono lacks: their own logic is read, not run.</summary>
    public class CommonFamilyLibraryTests
    {
        /// <summary>A family file of the stand-in's format: a width (with a formula in the second type), a material and a
        /// mark, the types 900 and 1200, a material element and a plan view.</summary>
        static void Family(string path, string category = "OST_Doors", string typeParam = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<model title=\"" + Path.GetFileNameWithoutExtension(path) + "\" family=\"true\" category=\"" + category + "\">" +
                "<familyParameter name=\"Width\" group=\"PG_GEOMETRY\" type=\"Length\" storage=\"Double\" formula=\"Height / 2\"/>" +
                "<familyParameter name=\"Height\" group=\"PG_GEOMETRY\" type=\"Length\" storage=\"Double\"/>" +
                "<familyParameter name=\"Material\" group=\"PG_MATERIALS\" type=\"Material\" storage=\"ElementId\"/>" +
                "<familyParameter name=\"Mark\" group=\"PG_IDENTITY_DATA\" type=\"Text\" storage=\"String\"/>" +
                "<familyParameter name=\"植物名称\" group=\"PG_IDENTITY_DATA\" type=\"Text\" storage=\"String\"/>" +
                "<familyType name=\"900\"><value param=\"Width\" value=\"3\"/><value param=\"Height\" value=\"6\"/>" +
                "<value param=\"Material\" value=\"5\"/><value param=\"Mark\" value=\"D1\"/><value param=\"植物名称\" value=\"Oak\"/></familyType>" +
                "<familyType name=\"1200\"><value param=\"Width\" value=\"4\"/><value param=\"Height\" value=\"8\"/>" +
                "<value param=\"Material\" value=\"-1\"/><value param=\"植物名称\" value=\"Pine\"/></familyType>" +
                "<element id=\"5\" class=\"Material\" name=\"Oak wood\"/><element id=\"6\" class=\"ViewPlan\" name=\"Ref. Level\"/></model>");
        }

        /// <summary>A library in a new folder: Lib holds a.rfa, Lib/Doors d1 and d2, Lib/Doors/Wood wood, Lib/Windows/Sub
        /// sub-window; Lib/Empty holds no family. Returns Lib's path.</summary>
        static string Library()
        {
            string lib = Path.Combine(Path.GetTempPath(), "c11-" + Guid.NewGuid(), "Lib");
            foreach (var f in new[] { "a.rfa", "Doors/d1_Single.rfa", "Doors/d2 Double.rfa", "Doors/Wood/wood.rfa", "Windows/Sub/sub-window.rfa" })
                Family(Path.Combine(lib, f));
            Directory.CreateDirectory(Path.Combine(lib, "Empty"));
            File.WriteAllText(Path.Combine(lib, "Empty", "readme.txt"), "");
            return lib;
        }

        static string Sub(string lib, string relative) => Path.Combine(lib, relative);

        [Fact]
        public void TheFolderScanListsTheFoldersHoldingFamiliesAndWritesTheCache()
        {
            string lib = Library();
            var manager = new FolderManager(lib);
            manager.FillPath(true);

            // The root first, then by parent folder and name, descending; a folder with no family beneath is left out.
            Assert.Equal(new[] { lib, Sub(lib, "Windows/Sub"), Sub(lib, "Doors/Wood"), Sub(lib, "Windows"), Sub(lib, "Doors") },
                manager.Folders.Select(f => f.FullPath));
            Assert.Equal(5, manager.TotalRfaCount);
            Assert.Equal(new[] { "Lib", "Lib/Windows/Sub", "Lib/Doors/Wood" }, manager.Folders.Take(3).Select(f => f.ShotPath));

            // The cache beside the root: per folder, root first, its path, its own families and the subfolders visited.
            string cache = Path.Combine(Path.GetDirectoryName(lib), "LibraryCache", "Lib.t");
            var lines = File.ReadAllText(cache).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(15, lines.Length);
            Assert.Equal(lib, lines[0]);
            var rows = Enumerable.Range(0, 5).ToDictionary(i => lines[3 * i], i => lines[3 * i + 1] + " " + lines[3 * i + 2]);
            Assert.Equal(new Dictionary<string, string> { { lib, "1 2" }, { Sub(lib, "Doors"), "2 1" }, { Sub(lib, "Doors/Wood"), "1 0" },
                { Sub(lib, "Windows"), "0 1" }, { Sub(lib, "Windows/Sub"), "1 0" } }, rows);

            // Without asking for the cache no cache folder is made, and none is written.
            string other = Library();
            new FolderManager(other).FillPath(false);
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(other), "LibraryCache")));
        }

        [Fact]
        public void SearchMatchesNamePartsAndCountsByMode()
        {
            string lib = Library();
            var manager = new FolderManager(lib);
            manager.FillPath(false);

            // Names are split at spaces and underscores and matched part by part, ignoring case, over the whole subtree.
            Assert.True(FolderManager.HasFileAbout(new HashSet<string> { "SINGLE" }, Sub(lib, "Doors")));
            Assert.True(FolderManager.HasFileAbout(new HashSet<string> { "wood" }, lib));
            Assert.False(FolderManager.HasFileAbout(new HashSet<string> { "d1_single" }, lib));
            Assert.False(FolderManager.HasFileAbout(new HashSet<string> { "window" }, Sub(lib, "Doors")));
            Assert.False(FolderManager.HasFileAbout(new HashSet<string>(), lib));

            // Folder mode counts each folder's own families, All mode its subtree; no key counts every family.
            var doors = new HashSet<RfaFolder>(manager.Folders.Where(f => f.FullPath.EndsWith("Doors")));
            var none = new HashSet<string>();
            Assert.Equal(2, FolderManager.GetCurrentRfaCount(none, doors, SearchMode.Folder));
            Assert.Equal(3, FolderManager.GetCurrentRfaCount(none, doors, SearchMode.All));
            Assert.Equal(1, FolderManager.GetCurrentRfaCount(new HashSet<string> { "Double" }, doors, SearchMode.All));
            var all = new HashSet<RfaFolder>(manager.Folders);
            Assert.Equal(2, FolderManager.GetCurrentRfaCount(new HashSet<string> { "double", "WINDOW" }, all, SearchMode.Folder));
        }

        [Fact]
        public void AFamilysParametersAreReadForEachTypeThroughTheApplication()
        {
            string lib = Library();
            var host = AddIns.Start();
            var file = new RfaFile(Path.Combine(lib, "Doors", "d2 Double.rfa")) { UiApp = host.UIApplication };
            Assert.Equal("d2 Double", file.NameWithoutExtension);

            IList<string> typeNames;
            Dictionary<string, System.Collections.ObjectModel.ObservableCollection<RfaParam>> typeParams;
            Assert.True(file.GetParamInfo(out typeNames, out typeParams));
            Assert.Equal(new[] { "900", "1200" }, typeNames);

            // Rows by group, then name; each type's own values; an id shows its element's name, none when it names no element.
            var first = typeParams["900"];
            Assert.Equal(new[] { "Height", "Width", "Mark", "植物名称", "Material" }, first.Select(p => p.Name));
            Assert.Equal(new[] { "6", "3", "D1", "Oak", "Oak wood" }, first.Select(p => p.Value));
            Assert.Equal(new[] { "", "Height / 2" }, first.Take(2).Select(p => p.Formulor));
            Assert.Equal("PG_MATERIALS", first[4].Group);
            Assert.Equal("Length", first[0].Type);
            var second = typeParams["1200"];
            Assert.Equal(new[] { "8", "4", null, "Pine", null }, second.Select(p => p.Value));

            // The family's plan is its printable view.
            Assert.Equal(new[] { "Ref. Level" }, file.GetPrintedViews().Select(v => v.Name));
        }

        /// <summary>Answers the next folder dialog: picks the folder, or cancels with none.</summary>
        static void Browse(string folder)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                if (folder == null) { form.Close(); return; }
                // Mono's dialog form knows its dialog, whose path its OK button hands back.
                var dialog = (FolderBrowserDialog)form.GetType().GetField("owner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                dialog.SelectedPath = folder;
                form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void ThePathFormStartsFromTheProgramsLibraryAndKeepsTheFolderBrowsedTo()
        {
            string lib = Library(), other = Path.GetDirectoryName(lib);
            // A command of the session opens the form, as in Revit.
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, AddIns.Start().Run("CommandUpdateFile"));
            IxreZoApp.FamilyLibPath = lib;
            try
            {
                using (var form = new FilePathForm())
                {
                    var seen = new List<string>();
                    AddIns.Answer<FilePathForm>(f =>
                    {
                        var text = f.Controls.Find("txtFamilyPath", true)[0];
                        var browse = (Button)f.Controls.Find("btnFamilyPath", true)[0];
                        seen.Add(text.Text);
                        // A cancelled browse keeps the path; a folder picked replaces it.
                        Browse(null);
                        browse.PerformClick();
                        seen.Add(f.FamilyPath + "|" + text.Text);
                        Browse(other);
                        browse.PerformClick();
                        seen.Add(text.Text);
                        ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                    Assert.Equal(new[] { lib, lib + "|" + lib, other }, seen);
                    Assert.Equal(other, form.FamilyPath);
                }
                // With no library set by the program the form starts empty.
                IxreZoApp.FamilyLibPath = null;
                using (var form = new FilePathForm())
                {
                    AddIns.Answer<FilePathForm>(f => f.Close());
                    form.ShowDialog();
                    Assert.Null(form.FamilyPath);
                    Assert.Equal("", form.Controls.Find("txtFamilyPath", true)[0].Text);
                }
            }
            finally
            {
                IxreZoApp.FamilyLibPath = null;
            }
        }

        [Fact]
        public void AFamilyLoadedFromTheDownloadFolderGivesTheTypeNamedByItsPlantName()
        {
            string name = "Tree-" + Guid.NewGuid().ToString("N") + ".rfa";
            string path = DownloadFamilyUtils.GetRFADownloadPath() + name;
            Family(path, "OST_GenericModel");
            try
            {
                var host = AddIns.Start();
                var doc = host.Document();
                string shown = null;
                // The loader shows the path it loads from.
                AddIns.Answer<Form>(f => { shown = f.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Contains(name)) ?? f.Text; f.Close(); });
                FamilySymbol symbol;
                using (var t = new Transaction(doc, "load"))
                {
                    t.Start();
                    symbol = doc.LoadLzFamilySymbol(BuiltInCategory.OST_GenericModel, name, "Pine", true);
                    t.Commit();
                }
                Assert.NotNull(shown);
                Assert.Equal("1200", symbol.Name);
                Assert.Equal(Path.GetFileNameWithoutExtension(name), symbol.FamilyName);

                // Loaded already: no new load, the type is found in the model; a plant name that no type has gives none.
                Assert.Equal(symbol.Id, doc.LoadLzFamilySymbol(BuiltInCategory.OST_GenericModel, name, "Pine", false).Id);
                Assert.Equal("900", doc.LoadLzFamilySymbol(BuiltInCategory.OST_GenericModel, name, "Oak", false).Name);
                Assert.Null(doc.LoadLzFamilySymbol(BuiltInCategory.OST_GenericModel, name, "Birch", false));
                // Found by part of its name only, with no such type, it gives none as well.
                Assert.Null(doc.LoadLzFamilySymbol(BuiltInCategory.OST_GenericModel, name.Substring(0, 12) + ".rfa", "Birch", false));
                // Another category holds no such family.
                Assert.Null(doc.LoadLzFamilySymbol(BuiltInCategory.OST_Doors, name, "Pine", false));
                Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>(), f => f.Name == symbol.FamilyName);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
