// Part of the stand-in for Revit's API: the .addin manifest reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Autodesk.RevitAddIns
{
    public class RevitAddInApplication
    {
        public RevitAddInApplication(string name, string assembly, Guid addInId, string fullClassName, string vendorId)
        {
            Name = name; Assembly = assembly; AddInId = addInId; FullClassName = fullClassName; VendorId = vendorId;
        }

        public string Name { get; set; }
        public string Assembly { get; set; }
        public Guid AddInId { get; set; }
        public string FullClassName { get; set; }
        public string VendorId { get; set; }
    }

    public class RevitAddInCommand
    {
        public RevitAddInCommand(string assembly, Guid addInId, string fullClassName, string vendorId)
        {
            Assembly = assembly; AddInId = addInId; FullClassName = fullClassName; VendorId = vendorId;
        }

        public string Text { get; set; }
        public string Description { get; set; }
        public string Assembly { get; set; }
        public Guid AddInId { get; set; }
        public string FullClassName { get; set; }
        public string VendorId { get; set; }
    }

    public class RevitAddInManifest
    {
        public List<RevitAddInApplication> AddInApplications { get; } = new List<RevitAddInApplication>();
        public List<RevitAddInCommand> AddInCommands { get; } = new List<RevitAddInCommand>();
    }

    public static class AddInManifestUtility
    {
        /// <summary>A relative Assembly path is taken from the manifest's folder; backslashes become this system's separator.</summary>
        public static RevitAddInManifest GetRevitAddInManifest(string manifestFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestFile));
            var manifest = new RevitAddInManifest();
            foreach (XElement a in XDocument.Load(manifestFile).Root.Elements("AddIn"))
            {
                Func<string, string> v = n => ((string)a.Element(n) ?? "").Trim();
                string assembly = v("Assembly").Replace('\\', Path.DirectorySeparatorChar);
                if (assembly != "" && !Path.IsPathRooted(assembly)) assembly = Path.Combine(folder, assembly);
                Guid id = v("AddInId") == "" ? Guid.Empty : new Guid(v("AddInId"));
                // AddIn elements of any other Type, such as DBApplication, are skipped here, while
                // Revit's reader also keeps DBApplication entries.
                switch ((string)a.Attribute("Type"))
                {
                    case "Application":
                        manifest.AddInApplications.Add(new RevitAddInApplication(v("Name"), assembly, id, v("FullClassName"), v("VendorId")));
                        break;
                    case "Command":
                        manifest.AddInCommands.Add(new RevitAddInCommand(assembly, id, v("FullClassName"), v("VendorId"))
                            { Text = v("Text"), Description = v("Description") });
                        break;
                }
            }
            return manifest;
        }
    }
}
