using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class OperateFile
    {
        public static int GetFilesCount(this DirectoryInfo dirInfo)
        {
            // Counts top-level files only; subfolders are not searched.
            return dirInfo.GetFiles().Length;
        }
        public static bool CurrentContainFile(this DirectoryInfo dirInfo, FileInfo fileInfo)
        {
            bool isExist = false;
            // Names are compared exactly and case-sensitively, and the loop keeps scanning after a
            // match.
            foreach (var file in dirInfo.GetFiles())
            {
                if (file.Name == fileInfo.Name)
                {
                    isExist = true;
                }
            }
            return isExist;
        }
    }
}
