/*
 * Builds random strings from 62 letters and digits, sharing one Random across all callers.
 */
using System;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 随机字符串（字母和数字），用作生成代码的类名等。
    /// </summary>
    public static class StrRandomUtil
    {
        private const string _Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random _Random = new Random();

        public static string GetStringRandom(int length = 16)
        {
            // Random is not thread-safe, so calls are serialized on the shared instance; e.g. the
            // default length gives 16 characters, each drawn evenly from the 62.
            lock (_Random)
            {
                return new string(Enumerable.Range(0, length).Select(i => _Chars[_Random.Next(_Chars.Length)]).ToArray());
            }
        }
    }
}
