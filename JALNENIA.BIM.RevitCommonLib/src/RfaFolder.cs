namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.IO;

    /// <summary>
    /// 文件夹对象
    /// </summary>
    public class RfaFolder
    {
        /// <summary>
        /// 根目录路径
        /// </summary>
        private string root;
        /// <summary>
        /// 完整路径
        /// </summary>
        private string fullPath;

        /// <summary>
        /// 获取或设置根目录的完整路径
        /// </summary>
        public string Root
        {
            get
            {
                return root;
            }

            set
            {
                root = value;
            }
        }

        /// <summary>
        /// 获取或设置文件夹的完整路径
        /// </summary>
        public string FullPath
        {
            get
            {
                return fullPath;
            }

            set
            {
                fullPath = value;
            }
        }

        /// <summary>
        /// 获取shotpath
        /// </summary>
        public string ShotPath
        {
            get
            {
                // The root shows as its own folder name; any other folder shows its path with the
                // root prefix replaced by that name, so D:\Lib\Doors\Wood under D:\Lib reads
                // Lib\Doors\Wood.
                if (this.FullPath.Equals(this.Root))
                    return System.IO.Path.GetFileName(this.FullPath);

                return this.FullPath.Replace(this.Root,
                    System.IO.Path.GetFileName(this.Root));
            }
        }

        /// <summary>
        /// 初始化类 RfaFolder
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="root">根目录路径</param>
        public RfaFolder(string path, string root)
        {
            this.FullPath = path;
            // Root must be the FolderManager root path, so that ShotPath and CompareFolder can
            // strip the prefix.
            this.Root = root;
        }
    }
}
