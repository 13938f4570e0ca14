/*
 * Static helpers write a message and exception to one shared log4net logger at five levels, and
 * each skips the call when its level is disabled. Every public method first calls GetLogger, which
 * on first use configures log4net from log4.config in the assembly's directory and caches the
 * logger in a static field.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;


namespace JALNENIA.BIMPLAT.Log
{
    public class AppLogger
    {
        /// <summary>
        /// Null until GetLogger first runs, and all five log methods dereference it right after
        /// that call.
        /// </summary>
        private static log4net.ILog m_log = null;
        public AppLogger()
        {

        }
        /// <summary>
        /// 严重错误日志输出
        /// </summary>
        /// <param name="message">String message</param>
        /// <param name="exception">Exception exception</param>
        public static void FatalLog(object message, Exception exception)
        {
            GetLogger();
            if (m_log.IsFatalEnabled) m_log.Fatal(message, exception);
        }


        /// <summary>
        /// 调试日志输出
        /// </summary>
        /// <param name="message">String message</param>
        /// <param name="exception">Exception exception</param>
        public static void DebugLog(object message, Exception exception)
        {
            GetLogger();
            if (m_log.IsDebugEnabled) m_log.Debug(message, exception);
        }


        /// <summary>
        /// 一般错误日志输出
        /// </summary>
        /// <param name="message">String message</param>
        /// <param name="exception">Exception exception</param>
        public static void ErrorLog(object message, Exception exception)
        {
            GetLogger();
            if (m_log.IsErrorEnabled) m_log.Error(message, exception);
        }


        /// <summary>
        /// 程序提示信息日志输出
        /// </summary>
        /// <param name="message">String message</param>
        /// <param name="exception">Exception exception</param>
        public static void InfoLog(object message, Exception exception)
        {
            GetLogger();
            if (m_log.IsInfoEnabled) m_log.Info(message, exception);
        }


        /// <summary>
        /// 警告信息日志输出
        /// </summary>
        /// <param name="message">String message</param>
        /// <param name="exception">Exception exception</param>
        public static void WarnLog(object message, Exception exception)
        {
            GetLogger();
            if (m_log.IsWarnEnabled) m_log.Warn(message, exception);
        }

        private static void GetLogger()
        {
            if (m_log == null)
            {
                string assembly = typeof(AppLogger).Assembly.Location;
                string dir = Path.GetDirectoryName(assembly);
                // Built by plain concatenation with a backslash, so an assembly in C:\app gives
                // C:\app\log4.config.
                string config = dir + "\\log4.config";
                // Set before configuring, so the variable already exists when log4net reads the
                // file and can expand ${WORKDIR} in its values.
                System.Environment.SetEnvironmentVariable("WORKDIR", dir);
                // Also watches the file, so later edits reconfigure logging without a restart.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(config));
                m_log = LogManager.GetLogger(typeof(AppLogger));
            }
        }
    }
}
