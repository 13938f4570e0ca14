/*
 * Deletes a file even when it is marked read-only.
 */
using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 删除文件。
    /// </summary>
    public static class LzDelFiles
    {
        /// <summary>
        /// 删除文件（先去掉只读属性）；文件不存在时不做什么。
        /// </summary>
        public static void SureDelFiles(string path)
        {
            if (!File.Exists(path))
                return;
            // Clears read-only first, since File.Delete throws on a read-only file.
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
