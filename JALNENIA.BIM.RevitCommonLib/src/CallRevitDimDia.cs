using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，执行直径标注 RevitDimDia
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDimDia : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Passes the diameter dimension tool to RevitAppCmd; Succeeded is returned unless that
            // call throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.DiameterDimension);
            return Result.Succeeded;
        }
    }
}
