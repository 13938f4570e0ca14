/*
 * Tells whether a view is a regular project view rather than a template or an internal, browser or
 * undefined one.
 */
using Autodesk.Revit.DB;

namespace LBase
{
    /// <summary>
    /// 视图扩展方法。
    /// </summary>
    public static class ViewExtension
    {
        /// <summary>
        /// 视图是否列在项目浏览器中（不是样板，也不是内部或浏览器视图）。
        /// </summary>
        public static bool IsInMainTree(this View view)
        {
            return !view.IsTemplate && view.ViewType != ViewType.Internal && view.ViewType != ViewType.ProjectBrowser
                   && view.ViewType != ViewType.Undefined;
        }
    }
}
