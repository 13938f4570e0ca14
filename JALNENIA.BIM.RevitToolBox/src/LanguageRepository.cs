/*
 * Looks up interface text by identifier. An unknown identifier falls back to the identifier
 * itself.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 界面文字（按编号取）
    /// </summary>
    public static class LanguageRepository
    {
        private static readonly Dictionary<string, string> s_values = new Dictionary<string, string>
        {
            { "SystemInformation", "系统信息" },
            { "NoFloorSelected", "没有选择楼层，是否继续？" }
        };

        /// <summary>
        /// 编号对应的文字；没有时为编号本身
        /// </summary>
        public static string GetIDSValue(string id)
        {
            string value;
            // For example, GetIDSValue("Foo") returns "Foo". A null id throws, because
            // Dictionary.TryGetValue rejects null keys.
            return s_values.TryGetValue(id, out value) ? value : id;
        }
    }
}
