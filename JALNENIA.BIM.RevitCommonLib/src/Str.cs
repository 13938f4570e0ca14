/*
 * Holds the message text shown to users when processing elements fails.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 命令的提示文字
    /// </summary>
    public static class Str
    {
        public static string HandleElements_Failed => "处理图元失败。";
    }
}
