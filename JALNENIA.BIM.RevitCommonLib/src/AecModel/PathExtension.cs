/*
 * String extension that joins a directory and a file name with Path.Combine; a rooted fileName
 * replaces the directory.
 */
using System.IO;

namespace AecModel.Utils
{
    public static class PathExtension
    {
        /// <summary>
        /// 目录下的文件路径
        /// </summary>
        public static string CombineFilePath(this string directory, string fileName)
        {
            return Path.Combine(directory, fileName);
        }
    }
}
