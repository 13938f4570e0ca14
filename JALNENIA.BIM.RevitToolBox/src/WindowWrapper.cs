/*
 * Wraps a raw window handle as IWin32Window so WinForms can take it, for example as a dialog
 * owner.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
        public WindowWrapper(IntPtr h)
        {
            _hwnd = h;
        }
    }
}
