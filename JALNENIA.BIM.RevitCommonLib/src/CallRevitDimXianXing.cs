using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，执行线性标注 RevitDimXianXing
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDimXianXing : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Same pattern with the linear dimension tool; Succeeded comes back unless RevitAppCmd
            // throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.LinearDimension);
            return Result.Succeeded;
        }
    }
}
