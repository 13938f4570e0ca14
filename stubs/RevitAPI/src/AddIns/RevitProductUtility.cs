// Part of the stand-in for Revit's API: the installed products, read from a settings file that plays the registry's list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Autodesk.RevitAddIns
{
    public enum RevitVersion
    {
        Unknown, Revit2011, Revit2012, Revit2013, Revit2014, Revit2015, Revit2016, Revit2017, Revit2018, Revit2019, Revit2020
    }

    public enum LanguageType
    {
        Unknown, English_USA, German, Spanish, French, Italian, Dutch, Chinese_Simplified,
        Chinese_Traditional, Japanese, Korean, Russian, Czech, Polish, Hungarian, Brazilian_Portuguese
    }

    public class RevitProduct
    {
        internal RevitProduct() { }
        public string Name { get; internal set; }
        public RevitVersion Version { get; internal set; }
        public string InstallLocation { get; internal set; }
        public string AllUsersAddInFolder { get; internal set; }
        public string CurrentUserAddInFolder { get; internal set; }
        public LanguageType Language { get; internal set; }
    }

    public static class RevitProductUtility
    {
        /// <summary>
        /// Reads $REVIT_PRODUCTS_FILE, else RevitProducts.xml beside this assembly; no file means no products.
        /// </summary>
        public static List<RevitProduct> GetAllInstalledRevitProducts()
        {
            string file = Environment.GetEnvironmentVariable("REVIT_PRODUCTS_FILE");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(Path.GetDirectoryName(typeof(RevitProduct).Assembly.Location), "RevitProducts.xml");
            var list = new List<RevitProduct>();
            if (!File.Exists(file)) return list;
            // Each product element gives one product, in file order, and a missing or unreadable
            // attribute gives an empty string or Unknown, where Revit takes these values from the
            // installations themselves.
            foreach (XElement x in XDocument.Load(file).Root.Elements("product"))
            {
                RevitVersion version;
                LanguageType language;
                list.Add(new RevitProduct
                {
                    Name = (string)x.Attribute("name") ?? "",
                    Version = Enum.TryParse((string)x.Attribute("version"), out version) ? version : RevitVersion.Unknown,
                    InstallLocation = (string)x.Attribute("installLocation") ?? "",
                    AllUsersAddInFolder = (string)x.Attribute("allUsersAddInFolder") ?? "",
                    CurrentUserAddInFolder = (string)x.Attribute("currentUserAddInFolder") ?? "",
                    Language = Enum.TryParse((string)x.Attribute("language"), out language) ? language : LanguageType.Unknown,
                });
            }
            return list;
        }
    }
}
