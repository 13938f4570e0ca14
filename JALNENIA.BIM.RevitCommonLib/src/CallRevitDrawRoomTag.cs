using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用revit命令，放置房间(带标记)
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CallRevitDrawRoomTag : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Passes the room tag tool to RevitAppCmd; Succeeded is returned unless that call
            // throws.
            WSHelper.RevitAppCmd(cmdData,  PostableCommand.RoomTag);
            return Result.Succeeded;
        }
    }
}
