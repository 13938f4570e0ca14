/*
 * Defines a drawing error that carries an ExceptionType code. The code's enum name becomes the
 * message, and the wrapped cause is kept as the inner exception.
 */
using System;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制异常类型
    /// </summary>
    public enum ExceptionType
    {
        /// <summary>
        /// 段落的左右边线定义失败
        /// </summary>
        EXCEPTION_SEGMENTDEFINE_DEFINE
    }

    /// <summary>
    /// 绘制异常
    /// </summary>
    public class DrawException : Exception
    {
        public DrawException(ExceptionType type, Exception innerException)
            : base(type.ToString(), innerException)
        {
            Type = type;
        }

        public ExceptionType Type { get; private set; }
    }
}
