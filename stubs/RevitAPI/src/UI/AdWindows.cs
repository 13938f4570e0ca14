// Part of the stand-in for Revit's user interface (AdWindows): the component manager's window handles. Revit's own
// window can't be had here, so the foreground window is none (IntPtr.Zero).
using System;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static IntPtr ApplicationWindow => IntPtr.Zero;
        public static IntPtr ForegroundWindow => IntPtr.Zero;
    }
}
