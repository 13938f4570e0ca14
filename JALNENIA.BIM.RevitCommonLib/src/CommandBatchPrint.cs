#region Namespaces

using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LBase;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CommandBatchPrint : RevitCommandBase
    {
        /// <summary>
        /// Runs the batch print form in its own message loop and succeeds once it closes, whatever
        /// was printed. No document is checked first.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LApp.UIApp = commandData.Application;
            var frm = new Frm_BatchPrint
                      {
                          MaximizeBox = false,StartPosition = FormStartPosition.CenterScreen
                      };
            System.Windows.Forms.Application.Run(frm);

            return Result.Succeeded;
        }
    }
}
