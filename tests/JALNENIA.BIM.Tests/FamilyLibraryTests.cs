using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using JALNENIA.BIM.Common;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPlat.Forms.Ctrl;
using Xunit;
using FolderManager = JALNENIA.BIM.RevitToolBox.FolderManager;
using RfaFile = JALNENIA.BIM.RevitToolBox.RfaFile;
using RfaFolder = JALNENIA.BIM.RevitToolBox.RfaFolder;
using SearchMode = JALNENIA.BIM.RevitToolBox.SearchMode;
using ThumbnailCollection = JALNENIA.BIM.RevitToolBox.ThumbnailCollection;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's family library (folder scan and its AccessFiles.txt index, search, paging, a family's
    /// parameters) and the family browser. The library's windows are WPF, which Mono lacks: their own logic is read, not run.</summary>
    public class FamilyLibraryTests
    {
        /// <summary>A library in a new folder: Lib holds a.rfa, Lib/Doors 单扇门-900 and 双扇门 Double, Lib/Windows 平开窗,
        /// Lib/Windows/Sub 推拉窗; Lib/Empty holds no family. Returns Lib's path.</summary>
        static string Library()
        {
            string lib = Path.Combine(Path.GetTempPath(), "t11-" + Guid.NewGuid(), "Lib");
            foreach (var f in new[] { "a.rfa", "Doors/单扇门-900.rfa", "Doors/双扇门 Double.rfa", "Windows/平开窗.rfa", "Windows/Sub/推拉窗.rfa" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(lib, f)));
                File.WriteAllText(Path.Combine(lib, f), "");
            }
            Directory.CreateDirectory(Path.Combine(lib, "Empty"));
            return lib;
        }

        /// <summary>The folder as the scan writes it: the library's path and each subfolder, each ending in a backslash.</summary>
        static string Folder(string lib, params string[] parts) => lib + "\\" + string.Concat(parts.Select(p => p + "\\"));

        [Fact]
        public void TheFamilyBrowserOpensOnlyWhenTheProjectHasRoomsAndSearchesTheLibrary()
        {
            string lib = Library();
            IxreZoApp.FamilyLibPath = lib;
            try
            {
                // The code's rule: a project without rooms has no family browser.
                Assert.Equal(Result.Cancelled, AddIns.Start().Run("CommandFamilyExplorer"));

                string model = Path.Combine(Path.GetTempPath(), "t11-" + Guid.NewGuid() + ".xml");
                File.WriteAllText(model, "<model title=\"Rooms\"><element id=\"1\" class=\"Level\" name=\"Level 1\"/>" +
                    "<element id=\"2\" class=\"Room\" name=\"Room 1\" category=\"OST_Rooms\" level=\"1\"/></model>");
                string message;
                Assert.True(Result.Succeeded == AddIns.Start(model).Run("CommandFamilyExplorer", out message), message);
                var form = Application.OpenForms.OfType<FamilyExplorerForm>().Single();
                try
                {
                    var folders = (ListBox)form.Controls.Find("folderListBox", true)[0];
                    var families = (ListBox)form.Controls.Find("familyListBox", true)[0];
                    Func<IEnumerable<string>> shown = () => folders.Items.Cast<RfaFolder>().Select(f => f.ShotPath);
                    Func<IEnumerable<string>> names = () => families.Items.Cast<string>();
                    Assert.True(form.Visible);

                    // No key: every folder that holds families, the first one's families listed.
                    Assert.Equal(new[] { "", "Doors\\", "Windows\\", "Windows\\Sub\\" }, shown());
                    Assert.Equal(new[] { "a" }, names());

                    // By file name: the folders holding a matching family, and only those families.
                    form.ProcessSearch("Double", SearchMode.File);
                    Assert.Equal(new[] { "Doors\\" }, shown());
                    Assert.Equal(new[] { "双扇门 Double" }, names());
                    // By folder: the folders whose path holds the key, ignoring case, with all their families.
                    form.ProcessSearch("WIND", SearchMode.Folder);
                    Assert.Equal(new[] { "Windows\\", "Windows\\Sub\\" }, shown());
                    Assert.Equal(new[] { "平开窗" }, names());
                    form.ProcessSearch("卷帘门", SearchMode.Name);
                    Assert.Empty(shown());
                    Assert.Empty(names());
                }
                finally
                {
                    form.Close();
                }
            }
            finally
            {
                IxreZoApp.FamilyLibPath = null;
            }
        }

        [Fact]
        public void TheFolderScanWritesTheIndexAndAReadUsesItAsItIs()
        {
            string lib = Library();
            var manager = new FolderManager(lib);
            manager.FillPath(false);
            manager.FillPath(false);

            // One index line per family, "folder:file"; a rescan rewrites it rather than adding to it.
            string index = Path.Combine(lib, "AccessFiles.txt");
            Assert.Equal(5, File.ReadAllLines(index).Length);
            Assert.Contains(Folder(lib, "Windows", "Sub") + ":推拉窗.rfa", File.ReadAllLines(index));
            Assert.Equal(5, manager.TotalRfaCount);
            // The folders holding families, parents before their subfolders; shown relative to the library.
            Assert.Equal(new[] { Folder(lib), Folder(lib, "Doors"), Folder(lib, "Windows"), Folder(lib, "Windows", "Sub") },
                manager.Folders.Select(f => f.FullPath));

            // A read takes the index as it is, even when the library has changed since.
            File.Delete(Path.Combine(lib, "a.rfa"));
            var cached = new FolderManager(lib);
            cached.FillPath(true);
            Assert.Equal(5, cached.TotalRfaCount);
            Assert.Equal(4, cached.Folders.Count);
            // Without an index a read finds no folders.
            var none = new FolderManager(Library());
            none.FillPath(true);
            Assert.Null(none.Folders);
        }

        [Fact]
        public void SearchFindsFamiliesByNameAndByTheCategoryTable()
        {
            string lib = Library();
            var manager = new FolderManager(lib);
            manager.FillPath(false);
            var all = new HashSet<RfaFolder>(manager.Folders);
            string doors = Folder(lib, "Doors");

            // By name: file names hold the key as typed (case counts); no key counts every family.
            Assert.True(FolderManager.HasFileAbout(new HashSet<string> { "Double" }, doors));
            Assert.False(FolderManager.HasFileAbout(new HashSet<string> { "double" }, doors));
            Assert.False(FolderManager.HasFileAbout(new HashSet<string>(), doors));
            Assert.Equal(5, FolderManager.GetCurrentRfaCount(new HashSet<string>(), all, SearchMode.Name));
            Assert.Equal(3, FolderManager.GetCurrentRfaCount(new HashSet<string> { "门", "推拉窗" }, all, SearchMode.Name));

            // By category: the table's category paths holding the key; a file matches on the path's last part.
            var keys = LayoutVariables.familyCategories.Select("门");
            Assert.Equal(new[] { "建筑\\门\\单扇门", "建筑\\门\\双扇门", "建筑\\门\\推拉门", "建筑\\门\\卷帘门", "机电\\管道\\阀门", "注释\\标记\\门窗标记" }, keys);
            Assert.True(FolderManager.HasFileAbout(keys, doors));
            Assert.False(FolderManager.HasFileAbout(keys, Folder(lib, "Windows")));
            Assert.True(FolderManager.HasFileAbout(LayoutVariables.familyCategories.Select("推拉"), Folder(lib, "Windows", "Sub")));
            Assert.Empty(LayoutVariables.familyCategories.Select("m1021"));
            // Category and model searches count no families.
            Assert.Equal(0, FolderManager.GetCurrentRfaCount(keys, all, SearchMode.Category));
            Assert.Equal(0, FolderManager.GetCurrentRfaCount(keys, all, SearchMode.Model));
        }

        [Fact]
        public void PagesAreTakenAsThePagerAsksForThem()
        {
            string dir = Path.Combine(Path.GetTempPath(), "t11-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            for (int i = 0; i < 45; i++)
                File.WriteAllText(Path.Combine(dir, "f" + i.ToString("00") + ".rfa"), "");
            var thumbnails = new ThumbnailCollection(new RfaFolder(dir, dir));
            Func<IEnumerable<RfaFile>, string> names = page => string.Join(",", page.Select(t => t.NameWithoutExtension));

            // 45 families by name; the pager asks page n with (n × page size, page size), and the last page alone.
            Assert.Equal(45, thumbnails.Count);
            Assert.Equal("f00", thumbnails.First.Value.NameWithoutExtension);
            Assert.Equal(string.Join(",", Enumerable.Range(0, 20).Select(i => "f" + i.ToString("00"))), names(thumbnails.Find(20, 20)));
            Assert.Equal("f20", thumbnails.Find(40, 20).First().NameWithoutExtension);
            Assert.Equal("f40,f41,f42,f43,f44", names(thumbnails.Find(60, 20)));
            Assert.Equal("f40,f41,f42,f43,f44", names(thumbnails.FindLast(20)));
            Assert.Equal(20, thumbnails.FindLast(25).Count());
            Assert.Equal("f30,f31,f32,f33,f34,f35,f36,f37,f38,f39,f40,f41,f42,f43,f44", names(thumbnails.FindLast(15)));
        }

        [Fact]
        public void AFamilysParametersAreReadForEachType()
        {
            string path = Path.Combine(Path.GetTempPath(), "t11-" + Guid.NewGuid() + ".rfa");
            File.WriteAllText(path, "<model title=\"Door\" family=\"true\" category=\"OST_Doors\">" +
                "<familyParameter name=\"Width\" group=\"PG_GEOMETRY\" type=\"Length\" storage=\"Double\" formula=\"Height / 2\"/>" +
                "<familyParameter name=\"Height\" group=\"PG_GEOMETRY\" type=\"Length\" storage=\"Double\"/>" +
                "<familyParameter name=\"Material\" group=\"PG_MATERIALS\" type=\"Material\" storage=\"ElementId\" instance=\"true\"/>" +
                "<familyParameter name=\"Mark\" group=\"PG_IDENTITY_DATA\" type=\"Text\" storage=\"String\" shared=\"true\"/>" +
                "<familyType name=\"900\"><value param=\"Width\" value=\"3\"/><value param=\"Height\" value=\"6\"/>" +
                "<value param=\"Material\" value=\"5\"/><value param=\"Mark\" value=\"D1\"/></familyType>" +
                "<familyType name=\"1200\"><value param=\"Width\" value=\"4\"/>" +
                "<value param=\"Material\" value=\"-1\"/><value param=\"Mark\" value=\"D2\"/></familyType>" +
                "<familyType name=\"600\"><value param=\"Mark\" value=\"D3\"/></familyType>" +
                "<element id=\"5\" class=\"Material\" name=\"Oak wood\"/><element id=\"6\" class=\"ViewPlan\" name=\"Ref. Level\"/>" +
                "<element id=\"7\" class=\"ViewPlan\" name=\"front.png\"/><element id=\"8\" class=\"View3D\" name=\"{3D View}.jpg\"/></model>");
            var host = AddIns.Start();
            // As the parameter window does: the family is opened through the application.
            var file = new RfaFile(path) { RfaDoc = host.UIApplication.Application.OpenDocumentFile(path) };

            IList<string> typeNames;
            Dictionary<string, System.Collections.ObjectModel.ObservableCollection<JALNENIA.BIM.RevitToolBox.RfaParam>> typeParams;
            Assert.True(file.GetParamInfo(out typeNames, out typeParams));
            Assert.Equal(new[] { "900", "1200", "600" }, typeNames);
            // Rows by name, each type's own values; the kind shows shared and instance parameters; formulas shown.
            var first = typeParams["900"];
            Assert.Equal(new[] { "Height", "Mark", "Material", "Width" }, first.Select(p => p.Name));
            Assert.Equal(new[] { "6", "D1", "5", "3" }, first.Select(p => p.Value));
            Assert.Equal(new[] { null, "共享参数", "实例", null }, first.Select(p => p.Type));
            Assert.Equal(new[] { null, null, null, "Height / 2" }, first.Select(p => p.Formulor));
            Assert.Equal("PG_GEOMETRY", first[0].Group);
            // A length that the type leaves without a value reads empty.
            Assert.Equal(new[] { "", "D2", "-1", "4" }, typeParams["1200"].Select(p => p.Value));
            // An element id that the type leaves without a value has none.
            Assert.Equal(new[] { "", "D3", null, "" }, typeParams["600"].Select(p => p.Value));

            // The pictures: views titled as images, of a plan, drafting or sheet kind.
            Assert.Equal(new[] { "front.png" }, file.GetPrintedViews().Select(v => v.Name));
        }
    }
}
