using JALNENIA.BIMPLAT.Log;

namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 操作记录：写入平台日志
    /// </summary>
    public static class LogRecord
    {
        public static void AddRecord(string record)
        {
            AppLogger.InfoLog(record, null);
        }
    }
}
