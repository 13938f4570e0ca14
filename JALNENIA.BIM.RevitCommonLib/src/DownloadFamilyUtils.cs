/*
 * Builds the folder path for downloaded family files under the user's roaming application data;
 * the folder is not created here.
 */
using System;
using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 下载的族文件。
    /// </summary>
    public static class DownloadFamilyUtils
    {
        /// <summary>
        /// 下载的族文件所在目录（用户应用程序数据目录下），以目录分隔符结尾。
        /// </summary>
        public static string GetRFADownloadPath()
        {
            // The trailing separator lets callers append a file name directly.
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JALNENIA.BIM"), "Download") + Path.DirectorySeparatorChar;
        }
    }
}
