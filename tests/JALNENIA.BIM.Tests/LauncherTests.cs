/*
 * Tests the Revit launcher: which installed products it reports and in what order, how its shipped
 * settings load, and how starting a product puts the add-in manifest in place. The product list is
 * read from the XML file named by the REVIT_PRODUCTS_FILE environment variable. WithProducts
 * writes that file, sets the variable for one check and then clears it, so the variable is
 * process-wide state shared by these tests. The start test copies the host's files into a new
 * program folder, starts that product and compares the manifest found in its add-in folder with
 * the launcher's.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RevitStart;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>
    /// The launcher's logic: the installed products it offers, its settings, and its start step.
    /// Its WPF window can't run under Mono.
    /// </summary>
    public class LauncherTests
    {
        static string TempFolder()
        {
            // A GUID in the name gives each call its own folder, so tests never see each other's
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "L1-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Runs check with the stand-in's installed-products list set to the given product rows.</summary>
        static void WithProducts(string folder, string products, Action check)
        {
            string file = Path.Combine(folder, "RevitProducts.xml");
            File.WriteAllText(file, "<products>" + products + "</products>");
            try
            {
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", file);
                check();
            }
            finally
            {
                // Clearing in finally stops a failed check from leaving the variable pointed at
                // this folder for later tests.
                Environment.SetEnvironmentVariable("REVIT_PRODUCTS_FILE", null);
            }
        }

        [Fact]
        public void InstalledProductsTakeAnUnknownVersionFromTheNamesDigitsAndComeNewestFirst()
        {
            WithProducts(TempFolder(),
                "<product name=\"Autodesk Revit 2016\" version=\"Revit2016\" allUsersAddInFolder=\"/p/Addins/2016\" currentUserAddInFolder=\"/u/Addins/2016\"/>" +
                "<product name=\"Autodesk Revit 2021\" version=\"Revit2021\" allUsersAddInFolder=\"/p/Addins/Unknown\" currentUserAddInFolder=\"/u/Addins/Unknown\"/>" +
                "<product name=\"Autodesk Revit 2017\" version=\"Revit2017\" allUsersAddInFolder=\"/p/Addins/2017\" currentUserAddInFolder=\"/u/Addins/2017\"/>",
                () =>
                {
                    var products = IxreZoProduct.GetAllInstalledRevitProducts();
                    // The rows are given as 2016, 2021, 2017 and must come back sorted newest
                    // first.
                    Assert.Equal(new[] { "Revit2021", "Revit2017", "Revit2016" }, products.Select(p => p.Version));
                    // The 2021 row's folders end in "Unknown"; the expected "/p/Addins/2021" shows
                    // that this part is replaced by the digits of the name "Autodesk Revit 2021".
                    Assert.Equal("/p/Addins/2021", products[0].AllUsersAddInFolder);
                    Assert.Equal("/u/Addins/2021", products[0].CurrentUserAddInFolder);
                    Assert.Equal("/u/Addins/2017", products[1].CurrentUserAddInFolder);
                });
        }

        [Fact]
        public void ShippedSettingsLoadWithTheirFilesTakenFromTheSettingsFolder()
        {
            RevitStartInfo info = RevitStartInfo.Load(Path.Combine(AddIns.Folder, "RevitStartInfo.xml"));
            // The version to start and the start delay must each be one of the choices the
            // settings offer.
            Assert.Contains(info.StartRevitVer, info.DetectRevitVer);
            Assert.Contains(info.StartSeconds, info.StartSecondSet);
            Assert.True(File.Exists(info.LogoImage));
            // The manifest's relative name is resolved against the settings file's folder.
            Assert.Equal(Path.Combine(AddIns.Folder, "JALNENIA.BIM.RevitToolBox.addin"), info.StartAddinFile);
            Assert.True(info.FontSize > 0);
        }

        [Fact]
        public void StartPlacesTheAddInInTheChosenRevitsFolderAndStartsItThere()
        {
            // The launcher's own folder: its settings name the manifest that the build ships beside it.
            string launcher = AddIns.Folder.Replace(Path.Combine("tests", "JALNENIA.BIM.Tests"), "RevitStart");
            // Swapping the test project's path part for "RevitStart" points at the launcher's
            // build output, where its settings live.
            string addin = RevitStartInfo.Load(Path.Combine(launcher, "RevitStartInfo.xml")).StartAddinFile;
            // The installed "Revit" is the host example, which loads the manifests of its product's add-in folders.
            string folder = TempFolder(), revit = Path.Combine(folder, "Revit 2017"), addIns = Path.Combine(folder, "Addins", "2017");
            Directory.CreateDirectory(revit);
            // Revit's program folder holds the add-in's settings too.
            foreach (string file in new[] { "RevitHost.exe", "RevitHost.exe.config", "RevitAPI.dll", "RevitToolBox.config", "RegService.xml" })
                File.Copy(Path.Combine(AddIns.Folder, file), Path.Combine(revit, file.Replace("RevitHost", "Revit")));
            // Only installLocation and currentUserAddInFolder are given, so the start needs no
            // all-users folder.
            WithProducts(folder,
                "<product name=\"Autodesk Revit 2017\" version=\"Revit2017\" installLocation=\"" + revit + "\" currentUserAddInFolder=\"" + addIns + "\"/>",
                () =>
                {
                    using (Process started = IxreZoProduct.GetAllInstalledRevitProducts().Single().Start(addin))
                    {
                        // Waits at most 60 seconds, and exit code 0 shows that the host ran to
                        // completion.
                        Assert.True(started.WaitForExit(60000));
                        Assert.Equal(0, started.ExitCode);
                    }
                });
            // The launcher's manifest must reach the product's current-user add-in folder with its
            // text unchanged.
            Assert.Equal(File.ReadAllText(addin), File.ReadAllText(Path.Combine(addIns, "JALNENIA.BIM.RevitToolBox.addin")));
        }
    }
}
