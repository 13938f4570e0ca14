using System;

namespace LBase
{
    /// <summary>
    /// 字符串扩展方法。
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// 不区分大小写（固定区域性）判断是否包含子串；源字符串为 null 时返回 false。
        /// </summary>
        public static bool ContainsInvariantCultureIgnoreCase(this string source, string value)
        {
            return source != null && source.IndexOf(value, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
