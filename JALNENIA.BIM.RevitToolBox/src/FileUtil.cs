using System.Collections.Generic;
using System.IO;

namespace JALNENIA.BIM.Util
{
    /// <summary>
    /// 命令生成的临时文件
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// 命令生成的临时文件: a command adds each temporary file it makes.
        /// </summary>
        public static readonly List<string> TempFiles = new List<string>();

        /// <summary>
        /// Deletes the temporary files and gives those still in use, which stay in TempFiles.
        /// </summary>
        public static List<string> IsFileUsingList()
        {
            List<string> listUsing = new List<string>();
            foreach (string strFile in TempFiles)
            {
                try
                {
                    File.Delete(strFile);
                }
                catch (IOException)
                {
                    listUsing.Add(strFile);
                }
            }
            TempFiles.Clear();
            TempFiles.AddRange(listUsing);
            return listUsing;
        }
    }
}
