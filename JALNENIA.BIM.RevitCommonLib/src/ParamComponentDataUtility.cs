/*
 * Reports whether a named parameter is numeric or text by searching a shared static list of
 * parameter components that other code fills.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 参数的数据类型名称（“数值型”或“文本型”），按最近一次 ScheduleManage 读到的参数查找。
    /// </summary>
    public static class ParamComponentDataUtility
    {
        /// <summary>
        /// This list is shared static state: lookups see whatever was stored here last, and the
        /// first matching entry wins.
        /// </summary>
        internal static List<RevitParamComponent> Components = new List<RevitParamComponent>();

        /// <param name="kind">"Type" 为类型参数，其他为实例参数</param>
        /// <returns>没有这个参数时为 null</returns>
        public static string GetComponentDataType(string kind, string name)
        {
            var param = Components.FirstOrDefault(p => p.IsType == (kind == "Type") && p.Name == name);
            if (param == null) return null;
            return param.IsNumber ? "数值型" : "文本型";
        }
    }
}
