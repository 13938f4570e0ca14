using JALNENIA.BIMPLAT.Log;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 日志输出 (log4net, through the platform's AppLogger)
    /// </summary>
    public static class Log
    {
        public static void WriteLog(string strMessage)
        {
            AppLogger.InfoLog(strMessage, null);
        }
    }
}
