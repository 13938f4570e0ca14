/*
 * Converts names and values for the calculation engine. It provides a reversible encoding of field
 * names into lowercase identifiers, a one-way mapping from captions to column names, lenient
 * decimal parsing and a test for error results. EN2LZ5 and LZ52EN form a pair; ECNameToEN has no
 * inverse here.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 计算引擎用的名称与数值转换：字段名与内部标识符互转、数值解析、错误值判断。
    /// </summary>
    public static class Nd
    {
        private const string _LZ5Prefix = "_lz5_";

        /// <summary>
        /// 把字段名编成只含小写字母的标识符（前缀 _lz5_，每个字符 4 个字母 a-p），可用 LZ52EN 还原。
        /// </summary>
        public static string EN2LZ5(string name)
        {
            StringBuilder sb = new StringBuilder(_LZ5Prefix);
            // Each UTF-16 char becomes four letters, high nibble first: 'A' (0x0041) becomes
            // "aaeb", so "AB" encodes to "_lz5_aaebaaec".
            foreach (char c in name)
                for (int shift = 12; shift >= 0; shift -= 4)
                    sb.Append((char)('a' + ((c >> shift) & 0xF)));
            return sb.ToString();
        }

        /// <summary>
        /// EN2LZ5 的逆转换；不是 EN2LZ5 编出的标识符时返回 null。
        /// </summary>
        public static string LZ52EN(string code)
        {
            // Text without the prefix, or whose remaining length is not a multiple of four, is
            // rejected, because every char was written as exactly four letters.
            if (!code.StartsWith(_LZ5Prefix) || (code.Length - _LZ5Prefix.Length) % 4 != 0) return null;
            StringBuilder sb = new StringBuilder();
            for (int i = _LZ5Prefix.Length; i < code.Length; i += 4)
            {
                int c = 0;
                for (int j = 0; j < 4; j++)
                {
                    int nibble = code[i + j] - 'a';
                    // A letter outside a to p is not a valid nibble, so the whole code is rejected
                    // rather than partly decoded.
                    if (nibble < 0 || nibble > 15) return null;
                    c = (c << 4) | nibble;
                }
                sb.Append((char)c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 中英文字段标题转成英文列名：ASCII 字母和数字保留，其他字符写成 4 位十六进制码；以数字开头时前加 F。
        /// </summary>
        public static string ECNameToEN(string caption)
        {
            // A null caption becomes empty. A space becomes "0020", so "A b" gives "A0020b"; "2x"
            // stays "2x" here and then gets the F prefix below.
            string name = string.Concat((caption ?? "").Select(c => c < 128 && char.IsLetterOrDigit(c) ? c.ToString() : ((int)c).ToString("X4")));
            return name.Length > 0 && char.IsDigit(name[0]) ? "F" + name : name;
        }

        /// <summary>
        /// 函数参数的数值：同 ToForceDecimal。
        /// </summary>
        public static decimal INt(string value)
        {
            return ToForceDecimal(value);
        }

        /// <summary>
        /// 文字转 decimal（先按不变区域，再按当前区域），不是数时为 0。
        /// </summary>
        public static decimal ToForceDecimal(string value)
        {
            decimal d;
            // The invariant culture is tried first, so "1.5" parses the same on every machine; the
            // current culture is the fallback, for input such as "1,5" on comma-decimal systems.
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return d;
            // Null, empty or unparseable text gives 0 rather than an exception.
            return 0m;
        }

        /// <summary>
        /// 计算结果是否为错误：null、含“#”的错误码文字、非数或无穷大。
        /// </summary>
        public static bool IsError(object value)
        {
            if (value == null) return true;
            // Any string that contains '#' counts as an error, whatever else it holds. Numeric
            // types other than double and float are never errors.
            if (value is string) return ((string)value).Contains("#");
            if (value is double) return double.IsNaN((double)value) || double.IsInfinity((double)value);
            if (value is float) return float.IsNaN((float)value) || float.IsInfinity((float)value);
            return false;
        }
    }
}
