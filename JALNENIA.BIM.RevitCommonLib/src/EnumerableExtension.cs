/*
 * Small LINQ and enum helpers: an inverted Where and a lookup of an enum value's Description
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 集合与枚举的扩展方法。
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>不满足条件的项</summary>
        public static IEnumerable<T> WhereNot<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(item => !predicate(item));
        }

        /// <summary>枚举值的 Description 特性文字，没有时为其名称</summary>
        public static string GetDescription(this Enum value)
        {
            // For a flags combination or an undefined number, ToString gives "A, B" or digits, no
            // field matches, and that plain ToString text is returned.
            var field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr != null ? attr.Description : value.ToString();
        }
    }
}
