/*
 * Writes info messages to the platform log, tagged with the current project's title.
 */
using JALNENIA.BIMPLAT.Log;

namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 项目日志：消息前带当前项目的标题，写入平台日志。
    /// </summary>
    public class BimLog
    {
        public static readonly BimLog _iLog = new BimLog();

        public void LogInfo(string message)
        {
            // With no current project the tag is just empty brackets.
            AppLogger.InfoLog("[" + BimProject.Current?.Title + "] " + message, null);
        }
    }
}
