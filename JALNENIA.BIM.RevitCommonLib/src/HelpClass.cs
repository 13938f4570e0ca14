/*
 * Gives the folder that holds this library's assembly, read from the assembly's location on each
 * access.
 */
using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 插件安装位置。
    /// </summary>
    public static class HelpClass
    {
        /// <summary>
        /// 插件的根目录：本程序集所在的目录，其下按Revit版本放界面目录（标识族库等）。
        /// </summary>
        public static string TopSecretName
        {
            get { return Path.GetDirectoryName(typeof(HelpClass).Assembly.Location); }
        }
    }
}
