using System;
using System.ComponentModel;

namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 类型转换工具
    /// </summary>
    public static class TypeNoBaseUtil
    {
        /// <summary>
        /// 将字符串转换为指定类型；无法转换时返回该类型的默认值
        /// </summary>
        public static T Parse<T>(string text)
        {
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(text);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
