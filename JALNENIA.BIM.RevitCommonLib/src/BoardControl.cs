/*
 * Holds a settable path to the board family file, by default Family\板.rfa beside the executing
 * assembly.
 */
using System.IO;
using System.Reflection;

namespace RevitCommonLib.UI
{
    /// <summary>
    /// 板的族文件。
    /// </summary>
    public static class BoardControl
    {
        public static string FamilyPath { get; set; } =
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Family", "板.rfa");
    }
}
