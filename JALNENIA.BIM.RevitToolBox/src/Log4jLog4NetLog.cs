using JALNENIA.BIMPLAT.Log;

namespace RevitAddInUtility.Log4jLog4Net
{
    /// <summary>
    /// 日志 (log4net, through the platform's AppLogger)
    /// </summary>
    public static class Log
    {
        public static void Info(string strMessage)
        {
            AppLogger.InfoLog(strMessage, null);
        }
    }
}
