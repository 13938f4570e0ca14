using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;


namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDrawRoom : RevitCommandBase
    {
        
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Passes the room placement tool to RevitAppCmd; Succeeded is returned unless that
            // call throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.Room);
            return Result.Succeeded;
        }

    }


}
