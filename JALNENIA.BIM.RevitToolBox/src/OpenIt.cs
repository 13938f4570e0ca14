using System;
using System.Runtime.InteropServices;
using System.Windows;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 把标题与给定窗口相同的窗口带到最前
    /// </summary>
    public static class OpenIt
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        /// <summary>
        /// 查找标题为window.Title的窗口并激活；handle为找到的窗口句柄，找不到时为0
        /// </summary>
        public static bool BringToShow(Window window, out int handle)
        {
            // A null class name matches any class. The title must match exactly, and the first
            // window found wins. That can be the given window itself.
            IntPtr found = FindWindow(null, window.Title);
            handle = found.ToInt32();
            // SetForegroundWindow is only called when a window was found. handle is set in either
            // case.
            return found != IntPtr.Zero && RevitToolFormBase.SetForegroundWindow(found);
        }
    }
}
