using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，执行角度标注 RevitDimAngle
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDimAngle : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Starts the angular dimension tool through RevitAppCmd; the result is Succeeded
            // unless that call throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.AngularDimension);
            return Result.Succeeded;
        }
    }
}
