/*
 * Loads Revit family files into the active document inside one transaction and returns how many
 * loads succeeded. A folder path is searched recursively for .rfa files whose names contain the
 * search key, any other path is taken as one file, and every mode other than File does nothing.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.Revit.Operations.FamilyEditor
{
    /// <summary>
    /// 族的载入。
    /// </summary>
    public static class BimFamilyEditor
    {
        /// <summary>
        /// 把族载入当前项目。File模式：familyPath是族文件或族文件夹，文件夹中载入文件名含searchKey的全部.rfa；
        /// 其他模式下familyPath是族名，族已在项目中，不载入文件。
        /// </summary>
        /// <returns>载入的族数</returns>
        public static int LoadFamilyFromElement(UIApplication uiapp, ElementId categoryId, string familyPath, string searchKey, SearchMode searchMode)
        {
            // Returns 0 without opening a transaction when the mode is not File or the path is
            // null or empty.
            if (searchMode != SearchMode.File || string.IsNullOrEmpty(familyPath))
                return 0;
            // A folder gives every .rfa below it whose name without extension contains searchKey,
            // case-sensitive as string.Contains does it; an empty key keeps all files. Any other
            // path is passed to LoadFamily as it is.
            var files = Directory.Exists(familyPath)
                ? Directory.GetFiles(familyPath, "*.rfa", SearchOption.AllDirectories)
                    .Where(f => string.IsNullOrEmpty(searchKey) || Path.GetFileNameWithoutExtension(f).Contains(searchKey)).ToArray()
                : new[] { familyPath };
            var doc = uiapp.ActiveUIDocument.Document;
            int count = 0;
            using (var t = new Transaction(doc, "载入族"))
            {
                t.Start();
                foreach (var file in files)
                {
                    Family family;
                    // Only loads that return true are counted; e.g. with 3 files of which one is
                    // reported as not loaded, the result is 2.
                    if (doc.LoadFamily(file, out family))
                        count++;
                }
                t.Commit();
            }
            return count;
        }
    }
}
