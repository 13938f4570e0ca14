/*
 * Writes the schedules of the active document to one Excel file.
 */
using System.Linq;
using Autodesk.Revit.UI;

namespace RevitCommonLib.Revit
{
    /// <summary>
    /// 明细表视图导出到 Excel。
    /// </summary>
    public static class LZView22Excel
    {
        /// <summary>
        /// 把当前文档的明细表（样板和"&lt;族与类型&gt;"除外）写入一个 Excel 文件；没有明细表时不写文件。
        /// </summary>
        public static void ExportToExcel(UIApplication uiApp, string path)
        {
            // Templates and the schedule named exactly "<族与类型>" are skipped.
            var schedules = uiApp.ActiveUIDocument.Document.AllLoadSchedules()
                .Where(s => !s.IsTemplate && !s.Name.Equals("<族与类型>")).ToList();
            // Returning here means no workbook is written at all.
            if (schedules.Count == 0)
                return;
            ScheduleExtension.WriteWorkbook(schedules, path);
        }
    }
}
