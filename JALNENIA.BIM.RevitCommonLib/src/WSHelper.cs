using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用Revit自带的命令
    /// </summary>
    public static class WSHelper
    {
        /// <summary>
        /// 发送Revit命令：Revit在本命令返回后执行它
        /// </summary>
        public static void RevitAppCmd(ExternalCommandData cmdData, PostableCommand cmd)
        {
            cmdData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(cmd));
        }
    }
}
