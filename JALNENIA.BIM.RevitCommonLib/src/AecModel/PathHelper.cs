/*
 * Gives the folder of the assembly that defines PathHelper, derived from that assembly's Location
 * on every read.
 */
using System.IO;

namespace AecModel
{
    /// <summary>
    /// 插件路径
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// 插件程序集所在目录
        /// </summary>
        public static string GetExecutingPath
        {
            get { return Path.GetDirectoryName(typeof(PathHelper).Assembly.Location); }
        }
    }
}
