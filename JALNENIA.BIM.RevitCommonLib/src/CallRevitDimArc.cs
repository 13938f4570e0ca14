using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，执行半径标注 RevitDimHf
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDimArc : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Passes the radial (radius) dimension tool to RevitAppCmd, as the summary says;
            // Succeeded unless the call throws.
            WSHelper.RevitAppCmd(cmdData, PostableCommand.RadialDimension);
            return Result.Succeeded;
        }
    }
}
