/*
 * Name prefixes and text measures for drawing tables.
 */
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格出图用到的字符串：组类型名、量字宽用的样字，以及按字数计的文字长度。
    /// </summary>
    public static class LZString
    {
        /// <summary>表格线组的类型名前缀</summary>
        public const string Common_GridTextGroupType = "LZ表格线-";

        /// <summary>表格数据（文字）组的类型名前缀</summary>
        public const string Common_GridDataGroupType = "LZ表格数据-";

        /// <summary>量一个字宽用的样字</summary>
        public const string TestString1 = "字";

        /// <summary>
        /// 文字长度，以一个汉字为 1：ASCII 字符算半个字；null 为 0。
        /// </summary>
        public static double CaculateLength(string text)
        {
            // Characters below 128 count as half a character, everything else as one. For example,
            // "AB字" gives 0.5+0.5+1 = 2.
            return text == null ? 0 : text.Sum(c => c < 128 ? 0.5 : 1.0);
        }
    }
}
