/*
 * Static access to the running UIApplication and its active document, plus a family library path
 * that callers can set.
 */
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 当前Revit会话的全局访问。
    /// </summary>
    public static class IxreZoApp
    {
        /// <summary>
        /// 运行中的UIApplication。
        /// </summary>
        public static UIApplication UIApp
        {
            // Read on every access from the add-in singleton, so the value follows whatever that
            // singleton holds at the moment.
            get { return Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp; }
        }

        /// <summary>
        /// 当前活动的UIDocument。
        /// </summary>
        public static UIDocument UIDoc
        {
            // Null-guarded, so UIDoc is null whenever UIApp is null.
            get { return UIApp == null ? null : UIApp.ActiveUIDocument; }
        }

        /// <summary>
        /// 程序特别要求的默认族库路径；未要求时为null。
        /// </summary>
        public static string FamilyLibPath { get; set; }
    }
}
