/*
 * Drives Revit windows through user32. It wraps the process main window so it can act as a dialog
 * owner, finds a nested window by a slash-separated path, sends messages such as setting text or
 * clicking a button, and presses keys. One shared Instance is exposed and no state is kept between
 * calls.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JALNENIA.RevitLib_LZ.RevitLib_LZ
{
    /// <summary>
    /// Revit主窗体及命令对话框的Win32操作 (user32)
    /// </summary>
    public class RevitAPIInternal
    {
        /// <summary>
        /// Shared instance; the class has no instance fields, so it carries no state.
        /// </summary>
        public static readonly RevitAPIInternal Instance = new RevitAPIInternal();

        /// <summary>
        /// Message codes for SendMessage: set a window's text, and click a button.
        /// </summary>
        public enum EnumWindowsMessage
        {
            WM_SETTEXT = 0x000C,
            BM_CLICK = 0x00F5
        }

        /// <summary>
        /// Pairs a window handle with an object; only Handle reaches the user32 calls.
        /// </summary>
        public class HandleRef
        {
            public object Wrapper;
            public IntPtr Handle;

            public HandleRef(object wrapper, IntPtr handle)
            {
                Wrapper = wrapper;
                Handle = handle;
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        /// <summary>
        /// Two SendMessage overloads: the string one marshals lParam as a Unicode string pointer,
        /// as WM_SETTEXT takes; the int one passes plain numbers, as for BM_CLICK.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, string lParam);
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        private const uint KEYEVENTF_KEYUP = 0x0002;

        /// <summary>
        /// Revit的主窗体
        /// </summary>
        public IWin32Window GetMainFrame()
        {
            NativeWindow frame = new NativeWindow();
            // The current process's main window handle is wrapped in a NativeWindow so it can be
            // passed wherever an IWin32Window owner is taken.
            frame.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
            return frame;
        }

        /// <summary>
        /// Follows a caption path such as "REVIT_DIALOG_1/#32770/命令" from the desktop down: a
        /// part that starts with # is a window class, any other part a window caption. The
        /// optional class name applies to the last part. Gives IntPtr.Zero when a part is not found.
        /// </summary>
        public IntPtr FindWindow(string strClassName, string strCaptionPath)
        {
            IntPtr hWnd = IntPtr.Zero;
            // E.g. "REVIT_DIALOG_1/#32770/命令" finds the top-level window captioned REVIT_DIALOG_1,
            // then its child of class #32770, then that window's child captioned 命令, of class
            // strClassName if one is given.
            string[] parts = strCaptionPath.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool isClass = parts[i].StartsWith("#");
                // Class parts keep their # and are passed unchanged; strClassName constrains only
                // the last part, and null matches any class.
                string strClass = isClass ? parts[i] : (i == parts.Length - 1 ? strClassName : null);
                // Each lookup searches the children of the previous match, and the first one, with
                // a zero parent, searches top-level windows; only the first matching window at
                // each step is followed.
                hWnd = FindWindowEx(hWnd, IntPtr.Zero, strClass, isClass ? null : parts[i]);
                if (hWnd == IntPtr.Zero)
                {
                    // Stopping at the first missing part returns zero instead of searching again
                    // from the top-level windows.
                    break;
                }
            }
            return hWnd;
        }

        public IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, string lParam)
        {
            return SendMessage(hWnd.Handle, msg, wParam, lParam);
        }

        public IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam)
        {
            return SendMessage(hWnd.Handle, msg, wParam, lParam);
        }

        public void SimulateKeyEsc()
        {
            SimulateKey((byte)Keys.Escape);
        }

        /// <summary>
        /// Presses and releases each letter or digit of strKeys.
        /// </summary>
        public void SimulateKeyClick(string strKeys)
        {
            // Upper-casing makes letters match virtual-key codes, which equal the upper-case ASCII
            // codes for A–Z and 0–9; any other character is sent as the low byte of its code.
            foreach (char c in strKeys.ToUpperInvariant())
            {
                SimulateKey((byte)c);
            }
        }

        private void SimulateKey(byte vk)
        {
            // Every key is pressed and then released, so none is left held down.
            keybd_event(vk, 0, 0, UIntPtr.Zero);
            keybd_event(vk, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        }
    }
}
