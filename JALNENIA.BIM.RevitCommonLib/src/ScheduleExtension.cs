/*
 * Lists a document's schedules and writes schedules into an xlsx workbook with NPOI, one sheet per
 * schedule. Only the body section is copied, cell by cell as display text, so every value is
 * written as a string; the file at path is replaced.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace RevitCommonLib.Revit
{
    /// <summary>
    /// 明细表的扩展方法。
    /// </summary>
    public static class ScheduleExtension
    {
        /// <summary>
        /// 文档中的全部明细表。
        /// </summary>
        public static IEnumerable<ViewSchedule> AllLoadSchedules(this Document doc)
        {
            // No filter is applied beyond the class, so every ViewSchedule element in the document
            // is returned.
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>();
        }

        /// <summary>
        /// 把一个明细表写成 Excel 文件（一个工作表）。
        /// </summary>
        public static void ExportSchedulesAsExcel(this ViewSchedule schedule, string path)
        {
            WriteWorkbook(new[] { schedule }, path);
        }

        /// <summary>
        /// 把明细表写成 Excel 文件（xlsx），每个明细表一个工作表，按明细表正文逐格写入文字。
        /// </summary>
        internal static void WriteWorkbook(IEnumerable<ViewSchedule> schedules, string path)
        {
            IWorkbook workbook = new XSSFWorkbook();
            foreach (var schedule in schedules)
            {
                // CreateSafeSheetName replaces characters Excel does not allow and cuts names to
                // 31 characters; two schedules whose safe names come out equal give a duplicate
                // sheet name, which CreateSheet rejects.
                ISheet sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(schedule.Name));
                TableSectionData body = schedule.GetTableData().GetSectionData(SectionType.Body);
                // Indexes map one to one, so body cell (r, c) goes to sheet cell (r, c); e.g. a
                // body of 3 rows and 2 columns fills A1:B3.
                for (int r = 0; r < body.NumberOfRows; r++)
                {
                    IRow row = sheet.CreateRow(r);
                    for (int c = 0; c < body.NumberOfColumns; c++)
                        row.CreateCell(c).SetCellValue(schedule.GetCellText(SectionType.Body, r, c));
                }
            }
            // FileMode.Create overwrites an existing file, and the workbook is written only after
            // all its sheets are filled.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                workbook.Write(stream);
        }
    }
}
