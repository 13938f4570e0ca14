/*
 * Wraps the UIApplication handed to an external command and reaches the active document through
 * it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib.CouplingExecution
{
    /// <summary>
    /// 命令运行时的Revit会话：UIApplication与活动文档
    /// </summary>
    public class RevitModelService
    {
        /// <summary>
        /// Private, so instances come only from InitExternalCommandData.
        /// </summary>
        private RevitModelService(UIApplication uiApp)
        {
            UIApplication = uiApp;
        }

        /// <summary>
        /// Document reads from this on every access, so it follows whichever document is active at
        /// that moment.
        /// </summary>
        public UIApplication UIApplication { get; }

        // 活动文档；没有打开的文档时为null
        public Document Document => UIApplication.ActiveUIDocument?.Document;

        public static RevitModelService InitExternalCommandData(ExternalCommandData commandData)
        {
            return new RevitModelService(commandData.Application);
        }
    }
}
