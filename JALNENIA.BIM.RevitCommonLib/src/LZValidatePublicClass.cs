/*
 * Checks whether input text is a number or a positive integer.
 */
using System.Globalization;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 输入文字的公共检查。
    /// </summary>
    public static class LZValidatePublicClass
    {
        /// <summary>
        /// 文字是否为数字。
        /// </summary>
        public static bool IsText(string text)
        {
            double value;
            // Float allows whitespace, a sign, a decimal point and an exponent, but not thousands
            // separators. The decimal point follows the current culture.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// 文字是否为正整数。
        /// </summary>
        public static bool isPositiveInteger(string text)
        {
            int value;
            // None accepts digits only. "+5", " 5" and "0" all fail, and values past int.MaxValue
            // fail as overflow.
            return int.TryParse(text, NumberStyles.None, CultureInfo.CurrentCulture, out value) && value > 0;
        }
    }
}
