/*
 * Returns the given view as a sheet and throws Revit's InvalidOperationException with a user
 * message when it is not one, so a command can stop early outside sheet views.
 */
using Autodesk.Revit.DB;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 图纸相关的视图扩展方法。
    /// </summary>
    public static class SheetExtension
    {
        /// <summary>
        /// 当前图纸：视图本身须是图纸，否则抛出 InvalidOperationException。
        /// </summary>
        public static ViewSheet GetCurrentSheet(this View view)
        {
            var sheet = view as ViewSheet;
            if (sheet == null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("请在图纸视图中运行此命令。");
            return sheet;
        }
    }
}
