/*
 * Switches the active document to the view with the given id.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace LBim.Core
{
    /// <summary>
    /// UIApplication 扩展方法。
    /// </summary>
    public static class UIApplicationExtension
    {
        /// <summary>
        /// 在当前文档中打开并激活视图。
        /// </summary>
        public static void OpenAndActivateView(this UIApplication uiApp, ElementId viewId)
        {
            var uiDoc = uiApp.ActiveUIDocument;
            // The id is looked up in the active document, so it must name a View in that document.
            uiDoc.ActiveView = (View)uiDoc.Document.GetElement(viewId);
        }
    }
}
