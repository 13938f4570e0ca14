namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// 类RfaFolder的管理器
    /// </summary>
    public class FolderManager
    {
        /// <summary>
        /// Filled by FillPath: the root first, then every folder below it that holds an .rfa file
        /// somewhere beneath, sorted by CompareFolder.
        /// </summary>
        public List<RfaFolder> Folders;
        // 已扫描的目录数
        private int folderCount;
        // 当前父目录
        private string currentfather;
        /// <summary>
        /// 根目录下的所有rfa文件数;
        /// </summary>
        public int TotalRfaCount { get; private set; }

        /// <summary>
        /// 类FolderManager的构造器，根目录地址；
        /// </summary>
        public FolderManager(string rootPath) { this.RootPath = rootPath; }
        public string RootPath { get; private set; }

        /// <summary>
        /// 填充rfaFolder集合Folders 
        /// </summary>
        public void FillPath(bool isCached)
        {
            if (isCached)
            {
                // The cache folder sits beside the root, not inside it; for a root of D:\Lib\Doors
                // it is D:\Lib\LibraryCache.
                var dir = Path.GetDirectoryName(this.RootPath) + "\\LibraryCache";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            // The scan writes the cache file whenever that folder exists, even when isCached is
            // false.
            this.FillPath();
        }
        /// <summary>
        /// 根据关键字字符集和关键字模式，从父目录集合中获得符合条件的集合
        /// </summary>
        public static bool HasFileAbout(HashSet<string> keys, string folder)
        {
            string[] files =
                Directory.GetFiles(folder, "*.rfa", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                var filename = Path.GetFileNameWithoutExtension(file);
                // Names are split at spaces and underscores, so a key containing either character
                // never matches; "a_b" cannot match a file named "a_b_c".
                var parts = filename.Split(new char[] { ' ', '_' });
                foreach (var key in keys)
                {
                    foreach (var part in parts)
                    {
                        // Case-insensitive substring test; an empty key set returns false, and so
                        // does a folder with no .rfa files.
                        if (part.ToLower().Contains(key.ToLower()))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 填充rfaFolder集合Folders 
        /// </summary>
        private void FillPath()
        {
            string curFolder = this.RootPath;
            this.Folders = new List<RfaFolder>();
            this.TotalRfaCount = 0;
            // 开始扫描子目录；
            this.folderCount = 0;
            var dir = Path.GetDirectoryName(this.RootPath) + "\\LibraryCache";
            // The cache file is the root's own name plus ".t", overwritten on each scan; with no
            // cache folder the output goes to Stream.Null.
            var stream = Directory.Exists(dir)
                ? new StreamWriter(dir + "\\" + Path.GetFileName(this.RootPath) + ".t", false)
                : new StreamWriter(Stream.Null);
            this.FillPath(ref curFolder, stream);
            stream.Flush();
            stream.Close();

            //根据目录排序
            Folders.Sort(CompareFolder);
        }

        /// <summary>
        /// 循环填充目录下的子目录；
        /// </summary>
        /// <param name="father">传入的父目录</param>
        /// <param name="sw">写入文件的STREAM</param>
        private void FillPath(ref string father, StreamWriter sw)
        {
            Queue<string> subFolders = new Queue<string>();
            // Each folder is added before its children are scanned, so before sorting the list is
            // depth-first with the root at index 0.
            Folders.Add(new RfaFolder(father, this.RootPath));
            this.currentfather = father;
            var text = father + Environment.NewLine;
            // 当前目录下的所有文件名集合；
            string[] files = Directory.GetFiles(father, "*.rfa", SearchOption.TopDirectoryOnly);
            // 当前目录下的rfa文件数；
            int currentRfaCount = files.Length;
            // Only top-level files are counted here, but every folder with files beneath it is
            // visited, so the sum covers all .rfa files under the root.
            this.TotalRfaCount += currentRfaCount;
            // Per folder the cache gets three lines: the path, its own .rfa count, and the number
            // of subfolders that will be visited.
            text = text + currentRfaCount + Environment.NewLine;

            // 若子目录数大于0，循环检索下级目录并调用自身继续搜索
            var subFolder = Directory.GetDirectories(father, "*", SearchOption.TopDirectoryOnly);
            // A subfolder is visited only if some .rfa file exists anywhere beneath it; empty
            // branches never get an RfaFolder.
            foreach (var sbf in subFolder)
            {
                bool hasrfa = Directory.GetFiles(sbf, "*.rfa", SearchOption.AllDirectories).Length > 0;
                if (hasrfa)
                {
                    subFolders.Enqueue(sbf);
                }
            }
            // 进入子目录判断检索
            text = text + subFolders.Count + '\n';
            sw.Write(text);

            this.folderCount++;

            while (subFolders.Count > 0)
            {
                var pop = subFolders.Dequeue();
                this.FillPath(ref pop, sw);
            }
        }

        /// <summary>
        /// 获取目录集合中符合关键字的rfa文件数
        /// </summary>
        public static int GetCurrentRfaCount(HashSet<string> keys, HashSet<RfaFolder> folders, SearchMode mode)
        {
            int count = 0;
            // In Folder mode only each folder's own files count; in All mode its whole subtree
            // counts, so a file under two listed folders, such as A and A\B, is counted twice.
            var option = mode == SearchMode.Folder ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
            foreach (var folder in folders)
            {
                foreach (var file in Directory.GetFiles(folder.FullPath, "*.rfa", option))
                {
                    var name = Path.GetFileNameWithoutExtension(file).ToLower();
                    // An empty key set counts every file.
                    if (keys.Count == 0 || keys.Any(k => name.Contains(k.ToLower())))
                        count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 排序规则
        /// </summary>
        private static int CompareFolder(RfaFolder r1, RfaFolder r2)
        {
            // 根目录排在最前
            if (r1.FullPath == r1.Root && r2.FullPath == r2.Root)
                return 0;
            if (r1.FullPath == r1.Root)
                return -1;
            if (r2.FullPath == r2.Root)
                return 1;

            // 比较父级目录
            string folder1 = r1.FullPath.Replace(r1.Root, string.Empty);
            // Relative paths start with a backslash: for root D:\L and folder D:\L\A\B the
            // relative path is \A\B and the parent is \A.
            folder1 = folder1.Substring(0, folder1.LastIndexOf(Path.DirectorySeparatorChar));
            string folder2 = r2.FullPath.Replace(r2.Root, string.Empty);
            folder2 = folder2.Substring(0, folder2.LastIndexOf(Path.DirectorySeparatorChar));

            var compareFolder = string.Compare(folder1, folder2, StringComparison.CurrentCulture);
            // The greater parent path sorts first, so the order is descending.
            if (compareFolder > 0)
                return -1;
            else if (compareFolder < 0)
                return 1;

            // 对有共同父级目录的目录排序
            folder1 = r1.FullPath.Replace(r1.Root, string.Empty);
            folder2 = r2.FullPath.Replace(r2.Root, string.Empty);
            // 先确定深度较浅的目录
            int layer1 = r1.FullPath.Substring(r1.Root.Length).Count(s => s.Equals(Path.DirectorySeparatorChar));
            int layer2 = r2.FullPath.Substring(r2.Root.Length).Count(s => s.Equals(Path.DirectorySeparatorChar));
            int compareCount;
            if (layer1 < layer2)
                compareCount = layer1;
            else
                compareCount = layer2;

            // 从最浅的目录开始对每一层循环比较
            for (int i = 1; i <= compareCount; i++)
            {
                // Index 0 of the split is always the empty text before the leading backslash, so
                // comparison starts at 1.
                string path1 = folder1.Split(new char[] { Path.DirectorySeparatorChar })[i];
                string path2 = folder2.Split(new char[] { Path.DirectorySeparatorChar })[i];
                // 若当前的目录相同继续进入下层比较
                int compareResult = string.Compare(path1, path2, StringComparison.CurrentCulture);
                if (compareResult > 0)
                    return -1;
                else if (compareResult < 0)
                    return 1;
            }
            // Reached only when both have the same parent and equal names at every level, that is,
            // the same folder.
            return 0;
        }
    }
}
