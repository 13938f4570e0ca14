/*
 * Holds one library folder's full path and the library root it belongs to, for binding in the
 * folder list.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    public class RfaFolder
    {
        string root;

        public string Root
        {
            get { return root; }
            set { root = value; }
        }
        string fullPath;

        public string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }

        public string ShotPath
        {
            // Drops the root prefix by length, e.g. Root "D:\Lib\" and FullPath "D:\Lib\Doors\"
            // give "Doors\". A FullPath shorter than Root throws.
            get { return fullPath.Remove(0, Root.Length); }
        }

        public RfaFolder(string path, string root)
        {
            FullPath = path;
            Root = root;
        }
    }
}
