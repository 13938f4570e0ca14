/*
 * Returns the Support folder next to the loaded assembly, recomputing the path from the assembly's
 * location each time the property is read.
 */
using System.IO;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 程序常量
    /// </summary>
    public static class RViConst
    {
        /// <summary>
        /// 支持文件（如等待动画wait.gif）的文件夹：程序集旁的Support文件夹
        /// </summary>
        public static string RevitSupport
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(RViConst).Assembly.Location), "Support"); }
        }
    }
}
