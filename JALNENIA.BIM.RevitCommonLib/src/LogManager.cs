using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 界面日志管理: a stack of log heads; each message goes to the log under the current head.
    /// </summary>
    public static class LogManager
    {
        private static readonly Stack<string> s_logHeads = new Stack<string>();

        /// <summary>
        /// 当前日志头
        /// </summary>
        public static string CurrentLogHead { get; set; }

        /// <summary>
        /// 压入日志头: the current head is kept and the given one becomes current.
        /// </summary>
        public static void PushInternalLogHead(string logHead)
        {
            s_logHeads.Push(CurrentLogHead);
            CurrentLogHead = logHead;
        }

        /// <summary>
        /// 弹出日志头: returns the head that was current before the last push.
        /// </summary>
        public static string PopInternalLogHead()
        {
            return s_logHeads.Count == 0 ? null : s_logHeads.Pop();
        }

        /// <summary>
        /// 输出日志到界面日志
        /// </summary>
        public static void PushLogToUILogger(string message)
        {
            Log.WriteLog(CurrentLogHead + ": " + message);
        }
    }
}
