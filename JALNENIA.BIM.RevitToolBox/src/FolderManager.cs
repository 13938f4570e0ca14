/*
 * Scans a family library folder for .rfa files and turns the result into a sorted list of folders.
 * A fresh scan walks the directory tree depth first and writes one "folder:file" line per family
 * to AccessFiles.txt in the root. A cached load reads that file back and groups its lines by
 * folder, so both paths end in the same reader. The two static helpers list .rfa files on disk at
 * call time, letting the window filter and count families against a set of search keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace JALNENIA.BIM.RevitToolBox
{
    public class FolderManager
    {
        #region Property
        /// <summary>
        /// Null until a load finds AccessFiles.txt. Each entry's FullPath ends with a backslash
        /// because the scan builds folder paths that way.
        /// </summary>
        public List<RfaFolder> Folders;
        /// <summary>
        /// After a load this equals the number of lines in AccessFiles.txt, even after a fresh scan
        /// that also added to it.
        /// </summary>
        public int TotalRfaCount { get; private set; }

        public string RootPath { get; private set; }

        #endregion
        public FolderManager(string rootPath)
        {
            RootPath = rootPath;
            // A trailing backslash is added so file and folder names can be appended directly,
            // e.g. "D:\Families" becomes "D:\Families\"; null stays null.
            if (RootPath != null && !RootPath.EndsWith("\\"))
                RootPath += "\\";
        }
        /// <summary>
        /// When isCached is false, the cache file is deleted and rewritten by a full scan first.
        /// The writer is disposed before the reader runs, so all lines are flushed. Either way the
        /// Folders list comes from the file.
        /// </summary>
        public void FillPath(bool isCached)
        {
            if (isCached)
                FillPath();
            else
            {
                File.Delete(RootPath + "AccessFiles.txt");

                using (StreamWriter sw = File.AppendText(RootPath + "AccessFiles.txt"))
                {
                    string father = RootPath;
                    FillPath(ref father, sw);
                }
                FillPath();
            }

        }
        /// <summary>
        /// Strips each key to the text after its last backslash, e.g. "a\b\door" becomes "door".
        /// Returns true as soon as any .rfa name in the folder contains it; the match is
        /// case-sensitive and the folder is listed again for each key.
        /// </summary>
        public static bool HasFileAbout(HashSet<string> keys, string folder)
        {
            foreach (var key in keys)
            {
                string newKey = key;
                while (newKey.IndexOf('\\') >= 0)
                    newKey = newKey.Remove(0, newKey.IndexOf('\\') + 1);

                FileInfo[] dir = new DirectoryInfo(folder).GetFiles("*.rfa");


                if (Array.Exists(dir, f => f.Name.Contains(newKey)))
                    return true;
            }
            return false;
        }
        void FillPath()
        {
            if (File.Exists(RootPath + "AccessFiles.txt"))
            {
                var lines = File.ReadAllLines(RootPath + "AccessFiles.txt");
                char spliter = ':';
                // Lines are split at the last colon because the folder part holds the drive colon,
                // e.g. "C:\Lib\Doors\:D1.rfa" gives Folder "C:\Lib\Doors\" and File "D1.rfa".
                var maches = from line in lines
                             select new
                             {
                                 Folder = line.Substring(0, line.LastIndexOf(spliter)),
                                 File = line.Substring(line.LastIndexOf(spliter) + 1)
                             };
                this.TotalRfaCount = maches.Count<dynamic>();
                // Only the distinct folder keys are used to create RfaFolder entries; the grouped
                // file names are not passed on.
                var groups = from line in maches
                             group line.File by line.Folder into G
                             select new
                             {
                                 Key = G.Key,
                                 Values = G.ToList<string>()
                             };
                this.Folders = new List<RfaFolder>(groups.Count() + 1);
                foreach (var item in groups)
                {
                    this.Folders.Add(new RfaFolder(item.Key, RootPath));
                }
                // Sorted by full path with the current culture's string comparison, so a parent
                // folder, being a prefix, comes before its subfolders.
                this.Folders.Sort((r1, r2) => r1.FullPath.CompareTo(r2.FullPath));
            }
        }
        /// <summary>
        /// Depth-first walk: files of the current folder are written before descending. Each child
        /// path is built as father + name + "\", so every recorded folder keeps the trailing
        /// backslash the cache reader groups on.
        /// </summary>
        void FillPath(ref string father, StreamWriter sw)
        {
            var folders = Directory.GetDirectories(father);
            int rfaFileCount = Directory.GetFiles(father, "*.rfa").Length;
            if (rfaFileCount > 0)
            {
                foreach (var file in Directory.GetFiles(father, "*.rfa"))
                {
                    sw.WriteLine(father + ":" + Path.GetFileName(file));
                }
                this.TotalRfaCount += Directory.GetFiles(father, "*.rfa").Count();
            }
            foreach (var fo in folders)
            {
                string folderName = Path.GetFileName(fo);
                string tempFather = father + folderName + "\\";
                FillPath(ref tempFather, sw);
            }
        }

        /// <summary>
        /// Only Name mode counts anything; Category and Model add nothing and so return 0. With no
        /// keys, every .rfa file of each folder is counted. Otherwise each key counts the files
        /// whose name contains its last path segment, so a file matching two keys is counted twice.
        /// </summary>
        public static int GetCurrentRfaCount(HashSet<string> keys, HashSet<RfaFolder> folders, SearchMode mode)
        {
            int result = 0;
            foreach (var item in folders)
            {
                switch (mode)
                {
                    case SearchMode.Category:
                        break;
                    case SearchMode.Name:
                        if (keys.Count == 0)
                            result += Directory.GetFiles(item.FullPath, "*.rfa").Length;
                        else
                        {
                            foreach (var key in keys)
                            {
                                string newKey = key;
                                while (newKey.IndexOf('\\') >= 0)
                                    newKey = newKey.Remove(0, newKey.IndexOf('\\') + 1);

                                DirectoryInfo foler = new DirectoryInfo(item.FullPath);
                                FileInfo[] family = foler.GetFiles("*.rfa");
                                var dir = from f in family
                                          where f.Name.Contains(newKey)
                                          select f;
                                result += dir.Count();
                            }
                        }
                        break;
                    case SearchMode.Model:
                        break;
                    default:
                        break;
                }

            }
            return result;
        }
    }
}
