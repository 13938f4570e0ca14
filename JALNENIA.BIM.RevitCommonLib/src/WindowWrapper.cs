
using System;
using System.Windows.Forms;


namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Lets a raw window handle, such as Revit's main window, act as a WinForms dialog owner.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr h)
        {
            this._hwnd = h;
        }
        public IntPtr Handle
        {
            get
            {
                return this._hwnd;
            }
        }
    }
}
