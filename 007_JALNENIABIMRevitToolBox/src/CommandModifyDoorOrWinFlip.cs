using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitToolBox.Language;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.CouplingExecution;
using JALNENIA.BIM.RevitCommonLib.ExtendedRevitAPI;
using JALNENIA.BIM.RevitCommonLib.Exceptions;
using JALNENIA.BIM.RevitCommonLib.MiscellaneousFunctions;
using JALNENIA.BIM.RevitCommonLib.DocumentProcessing;

// 翻转操作
namespace JALNENIA.BIM.RevitToolBox
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandModifyDoorOrWinFlip : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // The tool form is shown before the document is checked. The callback runs only when a
            // document is present and does nothing.
            PROCESS_ShowToolForm();

            this.Obtain(RevitModelService.InitExternalCommandData(cmdData), (uiApp, doc) =>
            {
                if (doc.IsPresent())
                {
                    
                }
            });

            return Result.Succeeded;
        }
    }
}
