/*
 * Provides a 16×16 icon from an embedded resource for tool windows, and ends Revit's current
 * command by posting an Escape key press to its main window.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 工具窗体的图标及结束当前操作。
    /// </summary>
    public static class ContextualHelpUtility
    {
        /// <summary>
        /// Win32 key-down and key-up message ids; VK_ESCAPE is the Escape key's virtual-key code.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int VK_ESCAPE = 0x1B;

        /// <summary>
        /// 工具窗体的小图标（程序集内嵌的图标）。
        /// </summary>
        public static readonly Icon smallIcon = new Icon(typeof(ContextualHelpUtility).Assembly
            .GetManifestResourceStream("JALNENIA.BIM.RevitCommonLib.Image_WinIco.UnvelXlsIcon.ico"), 16, 16);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// 结束Revit中正在进行的操作：向Revit主窗口发送Esc键。没有主窗口时不做任何事。
        /// </summary>
        public static void ReleaseOperation()
        {
            // Without a UI application or main window handle there is nowhere to post the key.
            var uiapp = Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp;
            if (uiapp == null || uiapp.MainWindowHandle == IntPtr.Zero)
                return;
            // PostMessage queues without waiting. Down then up imitate a full key press.
            PostMessage(uiapp.MainWindowHandle, WM_KEYDOWN, VK_ESCAPE, 0);
            PostMessage(uiapp.MainWindowHandle, WM_KEYUP, VK_ESCAPE, 0);
        }
    }
}
