using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitCommonLib.Revit;
using System;
using System.Linq;
using System.Data;
using System.IO;


namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandExportSchedule : RevitCommandBase
    {        
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string tempSchedulePath = Path.GetTempPath() + "TempSchedule.xlsx";
            var doc = commandData.Application.ActiveUIDocument.Document;
            // Templates and the schedule with the listed name are excluded.
            var viewSchedules = doc.AllLoadSchedules().Where(s => !s.IsTemplate && !s.Name.Equals("<族与类型>"));
            int count = viewSchedules.Count();
            // Exactly one schedule is exported directly; zero or several go through LZView22Excel.
            // Both paths write to TempSchedule.xlsx in the temp folder.
            if (count == 1)
            {
                var schedule = viewSchedules.FirstOrDefault();
                schedule.ExportSchedulesAsExcel(tempSchedulePath);
            }
            else
            {
                LZView22Excel.ExportToExcel(commandData.Application, tempSchedulePath);
            }

            return Result.Succeeded;
        }
    }
}
