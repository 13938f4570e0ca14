using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitCommonLib.UI;
namespace JALNENIA.BIM.RevitCommonLib
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandDrawTable : RevitCommandBase
    {
        static bool? drawTableFlag;
        static double moveHandBarDis;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiDoc = commandData.Application.ActiveUIDocument;
            var doc = uiDoc.Document;
            try
            {
                var frm = new ToleranceForm(uiDoc, BevilSectionFamilyControl.FamilyPath,
                                            LengthenPipeControl.DirectoryPath, BoardControl.FamilyPath);
                // Both values go into the form and are read back after it closes, so they carry
                // over to the next run through these fields.
                frm.Flag = drawTableFlag;
                frm.moveHandBarDis = moveHandBarDis;
                // Read before the dialog opens, from the view active at that moment.
                var sheetId = uiDoc.ActiveView.GetCurrentSheet().Id;
                frm.ShowDialog();
                drawTableFlag = frm.Flag;
                moveHandBarDis = frm.moveHandBarDis;

                // A null Flag after the dialog closes skips labelling.
                if (drawTableFlag != null)
                {
                    // Labelling runs only if this CSV exists in the temp folder, and the file is
                    // deleted only after the transaction commits.
                    string fileName = Path.GetTempPath() + "坡度标记-ToleranceTable.csv";
                    var tolerancePosi = BevilSectionFamilyControl.GetRelativeCoordinatesToSheet(sheetId, doc);
                    if (tolerancePosi != null)
                    {
                        LoadPropertyControl.TolerancePosi = tolerancePosi;
                    }
                    if (File.Exists(fileName))
                    {
                        var charCodeDir = BevilSectionFamilyControl.ReadTolerance(fileName);

                        // A null or empty table ends the command and leaves the file in place.
                        if (charCodeDir == null || charCodeDir.Count == 0)
                        {
                            return Result.Succeeded;
                        }

                        Transaction trans = new Transaction(doc);
                        // The current time is added to the transaction name, so each labelling run
                        // has its own undo entry name.
                        trans.Start("坡度标记" + System.DateTime.Now);
                        BevilSectionFamilyControl.AutomaticLabelling(charCodeDir, uiDoc);
                        trans.Commit();
                        File.Delete(fileName);
                    }
                }

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException tex)
            {
                TaskDialog.Show("Revit", tex.Message);
                return Result.Failed;
            }
        }
    }
}
