/*
 * Sends debug messages to the registered System.Diagnostics.Trace listeners.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 调试输出
    /// </summary>
    public static class LzDebug
    {
        public static void Print(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
