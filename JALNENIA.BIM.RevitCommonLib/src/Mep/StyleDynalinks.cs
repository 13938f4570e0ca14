/*
 * Maps integer tag content values to family type names, with a lookup that returns null for
 * unmapped values instead of throwing.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 标记内容值到族类型名的对应表。
    /// </summary>
    public class StyleDynalinks : Dictionary<int, string>
    {
        /// <summary>
        /// 内容值对应的族类型名；没有对应时返回 null。
        /// </summary>
        public string GetPair(int content)
        {
            string name;
            return TryGetValue(content, out name) ? name : null;
        }
    }
}
