/*
 * Gives version-based names and a parent control for dialogs, drawn from the current Revit
 * session.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 插件的全局界面对象。
    /// </summary>
    public static class LzCommonApp
    {
        /// <summary>
        /// 运行中的Revit版本，如 "Revit2017"；没有会话时为空串。
        /// </summary>
        public static string m_revitVersion
        {
            // For example, VersionNumber "2017" gives "Revit2017". With no session the result is
            // "".
            get { return IxreZoApp.UIApp == null ? "" : "Revit" + IxreZoApp.UIApp.Application.VersionNumber; }
        }

        /// <summary>
        /// 本版本的界面目录名（按Revit版本分目录）。
        /// </summary>
        public static string strInterfacePath
        {
            // The interface folder is named by the version string alone.
            get { return m_revitVersion; }
        }

        /// <summary>
        /// Revit主窗口的控件；主窗口不是WinForms控件时为当前活动窗体。
        /// </summary>
        public static Control uiView
        {
            get
            {
                var uiapp = Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp;
                // FromHandle gives null when the main window is not a WinForms control. The
                // fallback Form.ActiveForm may also be null.
                return (uiapp == null ? null : Control.FromHandle(uiapp.MainWindowHandle)) ?? Form.ActiveForm;
            }
        }
    }
}
