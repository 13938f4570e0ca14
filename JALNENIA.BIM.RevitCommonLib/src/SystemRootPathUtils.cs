/*
 * Gives the folder of this assembly with a trailing separator, so file names can be appended to it
 * directly.
 */
using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 程序安装目录的路径。
    /// </summary>
    public static class SystemRootPathUtils
    {
        /// <summary>
        /// 随程序安装的族文件所在目录（本程序集所在目录），以目录分隔符结尾。
        /// </summary>
        public static string RevitFilePath
        {
            get { return Path.GetDirectoryName(typeof(SystemRootPathUtils).Assembly.Location) + Path.DirectorySeparatorChar; }
        }
    }
}
