using System;
using System.IO;
using System.Text;

namespace JALNENIA.BIMPLAT.Log
{
    /// <summary>
    /// 流日志：把消息按级别（INFO/WARN/ERROR）逐行写入给定的文件流，可清空。
    /// 每条消息写完即刷新到流，不关闭流。
    /// </summary>
    public class FileLogger
    {
        /// <summary>
        /// The stream is not owned: it is never closed or disposed here, and it must support
        /// seeking, setting its length and writing.
        /// </summary>
        private readonly Stream m_stream;
        private readonly object m_source;

        /// <param name="stream">日志文件流，追加写在其末尾</param>
        /// <param name="source">消息来源，非 null 时写在级别之后</param>
        public FileLogger(Stream stream, object source)
        {
            m_stream = stream;
            m_source = source;
        }

        /// <summary>
        /// 清空日志
        /// </summary>
        public void Clear()
        {
            // After truncating to zero, the seek to the end in Write makes the next line start at
            // position 0.
            m_stream.SetLength(0);
            m_stream.Flush();
        }

        public void Info(MessageBody message, Exception exception)
        {
            Write("INFO", message, exception);
        }

        public void Warn(MessageBody message, Exception exception)
        {
            Write("WARN", message, exception);
        }

        public void Error(MessageBody message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        private void Write(string level, MessageBody message, Exception exception)
        {
            var line = new StringBuilder();
            // Uses local time to the second, with no time zone and no milliseconds.
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append(' ').Append(level);
            if (m_source != null) line.Append(" [").Append(m_source).Append(']');
            line.Append(" - ").Append(message);
            // The exception's text goes on its own line(s) after the message.
            if (exception != null) line.Append(Environment.NewLine).Append(exception);
            line.Append(Environment.NewLine);
            byte[] bytes = Encoding.UTF8.GetBytes(line.ToString());
            // Each write first seeks to the end, so lines still append after Clear or after
            // someone else has moved the position.
            m_stream.Seek(0, SeekOrigin.End);
            m_stream.Write(bytes, 0, bytes.Length);
            m_stream.Flush();
        }
    }
}
