using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    /// <summary>
    /// Static logging calls named by severity, each taking a message object and an exception; no
    /// instance is needed to use them.
    /// </summary>
    public class LZLogger
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void DebugLog(object message, Exception exception)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void ErrorLog(object message, Exception exception)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void FatalLog(object message, Exception exception)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void InfoLog(object message, Exception exception)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void WarnLog(object message, Exception exception)
        {
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LZLogger()
        {
        }
    }
}
