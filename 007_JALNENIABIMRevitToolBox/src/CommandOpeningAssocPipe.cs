using System;
using System.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.CouplingExecution;

namespace JALNENIA.BIM.RevitToolBox
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandOpeningAssocPipe : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                PROCESS_ShowToolForm();

                this.Obtain(RevitModelService.InitExternalCommandData(cmdData), (uiApp, doc) =>
                {
                    // Pipe-driven moves run only when a document is open.
                    if (doc.IsPresent())
                    {
                        // Exceptions thrown here reach the catch below and are returned in msg.
                        this.MoveOpeningsByPipe(uiApp);
                    }
                });

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // Only the message is kept. Revit shows it when the command returns Failed.
                msg = e.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// 移动洞口通过管道
        /// </summary>
        /// <param name="uiapp"></param>
        private void MoveOpeningsByPipe(UIApplication uiapp)
        {
            

        }
    }
}
