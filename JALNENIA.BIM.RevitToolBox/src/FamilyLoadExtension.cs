/*
 * Helpers for family-loading controls: category ids and instances, key-based de-duplication and a
 * message box. LoadFamily either checks that the project already holds a matching family, or lets
 * the user pick files or a folder and loads the matching families inside one transaction. When
 * nothing is chosen, ProgressContext.Cancelled is the only signal sent back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib.AutoProgress;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族类型载入控件用的扩展方法
    /// </summary>
    public static class FamilyLoadExtension
    {
        /// <summary>
        /// 内置类别的Id
        /// </summary>
        public static ElementId ToElementId(this BuiltInCategory category)
        {
            return new ElementId(category);
        }

        /// <summary>
        /// 文档中该类别的实例
        /// </summary>
        public static IList<Element> GetInstances(this Document doc, ElementId categoryId)
        {
            // Only instances are returned; element types of the category are excluded.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategoryId(categoryId).ToElements();
        }

        /// <summary>
        /// 按键去重，保留每个键的第一个
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, K>(this IEnumerable<T> source, Func<T, K> key)
        {
            HashSet<K> seen = new HashSet<K>();
            // This is lazy: the set fills as the result is enumerated, so keys a, b, a yield the
            // first a and then b.
            return source.Where(item => seen.Add(key(item)));
        }

        /// <summary>
        /// 以提示框显示文字
        /// </summary>
        public static void Show(this string text)
        {
            MessageBox.Show(text, "提示");
        }

        /// <summary>
        /// 查找名称含searchKey的族：browse为false时在当前项目中查找，找不到抛出ApplicationException；
        /// browse为true时由用户选择文件夹（mode为File时选择族文件），载入其中名称含searchKey的族文件，用户取消时标记data为已取消
        /// </summary>
        public static void LoadFamily(this UIDocument uidoc, string message, ElementSet elements, string searchKey, SearchMode? mode,
            bool browse = false, ProgressContext data = null, string frmCaption = null)
        {
            Document doc = uidoc.Document;
            if (!browse)
            {
                // The family name match is a case-sensitive substring test, and an empty key
                // matches any family.
                if (!new FilteredElementCollector(doc).OfClass(typeof(Family)).Any(f => f.Name.Contains(searchKey)))
                {
                    throw new ApplicationException(frmCaption + "：当前项目中没有名称含“" + searchKey + "”的族");
                }
                // A match only confirms that the family exists; nothing is loaded in this branch.
                return;
            }
            List<string> files = new List<string>();
            // Only File mode opens the file dialog; any other mode, null included, asks for a
            // folder.
            if (mode == SearchMode.File)
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Title = frmCaption, Filter = "族文件(*.rfa)|*.rfa", Multiselect = true })
                {
                    if (dialog.ShowDialog() == DialogResult.OK) files.AddRange(dialog.FileNames);
                }
            }
            else
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = frmCaption })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                        files.AddRange(Directory.GetFiles(dialog.SelectedPath, "*.rfa", SearchOption.AllDirectories));
                }
            }
            // A cancelled dialog and a folder with no .rfa files end the same way.
            if (files.Count == 0)
            {
                if (data != null) data.Cancelled = true;
                return;
            }
            using (Transaction trans = new Transaction(doc, "载入族"))
            {
                trans.Start();
                // Files are filtered by name without extension, case-sensitively. If none match,
                // the transaction commits having loaded nothing.
                foreach (string file in files.Where(f => Path.GetFileNameWithoutExtension(f).Contains(searchKey)))
                {
                    doc.LoadFamily(file);
                }
                trans.Commit();
            }
        }
    }
}
