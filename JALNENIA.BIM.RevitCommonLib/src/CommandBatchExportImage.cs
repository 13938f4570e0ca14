#region Namespaces

using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBase;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CommandBatchExportImage : RevitCommandBase
    {
        /// <summary>
        /// Fails the command before any form is shown when no document is open.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LApp.UIApp = commandData.Application;
            Document doc = Util.GetCurrentDocument(commandData);

            if (doc == null)
            {
                return Result.Failed;
            }

            var frm = new BatchExportImageForm(doc)
            {
                MaximizeBox = false,
                MinimizeBox = false,
                StartPosition = FormStartPosition.CenterScreen
            };

            // Blocks until the form closes, and the command succeeds whatever the form did.
            System.Windows.Forms.Application.Run(frm);
            return Result.Succeeded;
        }
    }
}
