/*
 * Holds the settable folder that pipe-lengthening families are read from.
 */
using System.IO;
using System.Reflection;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 加长管的族文件夹。
    /// </summary>
    public static class LengthenPipeControl
    {
        /// <summary>
        /// Defaults to "Family" beside this assembly's file.
        /// </summary>
        public static string DirectoryPath { get; set; } =
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Family");
    }
}
