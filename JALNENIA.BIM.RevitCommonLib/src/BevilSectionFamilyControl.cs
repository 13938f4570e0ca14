/*
 * Handles a tolerance table for slope section marks. A two-column CSV is read into a
 * code-to-tolerance map, and AutomaticLabelling writes it as a column of text notes under the
 * title TableTitle. An existing table on a sheet is found by locating that title note.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 坡度剖面标记：公差表的读取与在图纸上的自动标注。
    /// </summary>
    public static class BevilSectionFamilyControl
    {
        /// <summary>
        /// 公差表的标题，标注时写在表的第一行。
        /// </summary>
        public const string TableTitle = "坡度公差表";

        /// <summary>
        /// 表中行距（图纸上 6 毫米，以英尺计）。
        /// </summary>
        public const double RowHeight = 6 / 304.8;

        /// <summary>
        /// Defaults to Family\坡度剖面标记.rfa beside the executing assembly; callers may replace it.
        /// </summary>
        public static string FamilyPath { get; set; } =
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Family", "坡度剖面标记.rfa");

        /// <summary>
        /// 图纸上已有公差表的位置（其标题文字的位置）；没有时为 null。
        /// </summary>
        public static XYZ GetRelativeCoordinatesToSheet(ElementId sheetId, Document doc)
        {
            // Scoped to the sheet and also checked by OwnerViewId. The title must match TableTitle
            // exactly, and the first match wins.
            var title = new FilteredElementCollector(doc, sheetId).OfClass(typeof(TextNote)).Cast<TextNote>()
                .FirstOrDefault(t => t.OwnerViewId == sheetId && t.Text == TableTitle);
            return title == null ? null : title.Coord;
        }

        /// <summary>
        /// 读取"编号,公差"的 CSV（首行为表头）；编号重复时以后者为准。文件没有数据行时返回空表。
        /// </summary>
        public static Dictionary<string, string> ReadTolerance(string fileName)
        {
            var table = new Dictionary<string, string>();
            // Read as UTF-8; Skip(1) drops the header row, so a header-only file gives an empty
            // map.
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8).Skip(1))
            {
                // Plain comma split without quote handling, and columns after the second are
                // ignored. For example, "A1, 0.5 ,x" gives key A1 and value 0.5.
                string[] cells = line.Split(',');
                if (cells.Length < 2 || cells[0].Trim().Length == 0)
                    continue;
                // The indexer overwrites, so a later row with the same code replaces the earlier
                // one.
                table[cells[0].Trim()] = cells[1].Trim();
            }
            return table;
        }

        /// <summary>
        /// 在当前视图（图纸）上从 LoadPropertyControl.TolerancePosi 起向下写公差表：标题一行，每个编号一行。须在事务中调用。
        /// </summary>
        public static void AutomaticLabelling(Dictionary<string, string> charCodeDir, UIDocument uiDoc)
        {
            Document doc = uiDoc.Document;
            ElementId viewId = uiDoc.ActiveView.Id;
            // Uses whichever TextNoteType the collector returns first.
            ElementId typeId = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).FirstElementId();
            XYZ posi = LoadPropertyControl.TolerancePosi;
            TextNote.Create(doc, viewId, posi, TableTitle, typeId);
            int row = 1;
            foreach (var pair in charCodeDir)
            {
                // Row n sits n × RowHeight below the title along -Y. For example, row 2 is
                // 12/304.8 ≈ 0.0394 ft down. Rows follow the dictionary's enumeration order.
                TextNote.Create(doc, viewId, posi - XYZ.BasisY * (RowHeight * row), pair.Key + "    " + pair.Value, typeId);
                row++;
            }
        }
    }
}
