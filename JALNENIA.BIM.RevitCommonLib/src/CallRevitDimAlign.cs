using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，执行对齐标注 RevitDimAlign
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDimAlign : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Hands the aligned dimension tool to WSHelper.RevitAppCmd; Succeeded is returned
            // whatever it does, unless it throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.AlignedDimension);

            return Result.Succeeded;
        }
    }
}
