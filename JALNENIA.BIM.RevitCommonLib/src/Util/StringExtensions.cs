/*
 * String helpers for parsing numbers and testing several substrings.
 */
using System.Globalization;
using System.Linq;

namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 字符串扩展方法。
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 转为数值；不是数值时为 0。
        /// </summary>
        public static double ToDouble(this string text)
        {
            double value;
            // Parsing uses the invariant culture, so "1.5" gives 1.5 and "1e3" gives 1000 on any
            // locale, while null or "abc" gives 0.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 是否包含其中任何一个子串。
        /// </summary>
        public static bool ContainsOr(this string text, params string[] values)
        {
            return values.Any(text.Contains);
        }
    }
}
