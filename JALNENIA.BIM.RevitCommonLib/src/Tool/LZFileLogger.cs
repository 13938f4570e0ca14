using System.IO;
using System.Runtime.CompilerServices;

namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    /// <summary>
    /// Writes messages to one log file through JALNENIA.BIMPLAT.Log.FileLogger.
    /// </summary>
    public class LZFileLogger
    {
        private JALNENIA.BIMPLAT.Log.FileLogger m_Logger;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LZFileLogger(string strLogFile)
        {
            // OpenOrCreate keeps existing content rather than truncating. This constructor shares
            // the file for reading only, so a second logger on the same file throws IOException
            // while the first is alive. The stream is never closed here.
            FileStream logStream = new FileStream(strLogFile, System.IO.FileMode.OpenOrCreate);
            m_Logger = new JALNENIA.BIMPLAT.Log.FileLogger(logStream, null);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ClearLog()
        {
            m_Logger.Clear();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void InfoLog(string strLog)
        {
            JALNENIA.BIMPLAT.Log.MessageBody messageBody = new JALNENIA.BIMPLAT.Log.MessageBody(strLog);
            m_Logger.Info(messageBody, null);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ErrorLog(string strLog)
        {
            JALNENIA.BIMPLAT.Log.MessageBody messageBody = new JALNENIA.BIMPLAT.Log.MessageBody(strLog);
            m_Logger.Error(messageBody, null);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WarnLog(string strLog)
        {
            JALNENIA.BIMPLAT.Log.MessageBody messageBody = new JALNENIA.BIMPLAT.Log.MessageBody(strLog);
            m_Logger.Warn(messageBody, null);
        }
    }
}
