using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib.Tool;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 视图操作所针对的文档：运行中命令的活动文档
    /// </summary>
    public static class OperateView
    {
        public static Document doc
        {
            // Null when there is no UI application or no active document. It is read on each
            // access, so it follows the active document.
            get { return SingletonToolForAddIn.ModExFunc.SgtUiapp?.ActiveUIDocument?.Document; }
        }
    }
}
