/*
 * Helper methods for views. The one here reports whether a view is a view template.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 视图的辅助方法
    /// </summary>
    public static class LayoutViewManager
    {
        /// <summary>
        /// 是否为视图样板
        /// </summary>
        public static bool IsViewTemplate(View view)
        {
            return view.IsTemplate;
        }
    }
}
