/*
 * Rewrites backslashes in a message to the local directory separator. A null message throws.
 */
using System.IO;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 消息文字的处理
    /// </summary>
    public static class LzMsgManager
    {
        /// <summary>
        /// 消息中的路径分隔符换成本机的分隔符
        /// </summary>
        public static string ConvertFilePath(string message)
        {
            // On Windows the separator is already a backslash, so the text comes back unchanged.
            return message.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
