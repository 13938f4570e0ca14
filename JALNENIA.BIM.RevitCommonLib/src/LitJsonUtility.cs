/*
 * Copies objects through a LitJson round trip and reads JSON string arrays.
 */
using System.Collections.Generic;
using LitJson;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 经 JSON（LitJson）复制表格定义。
    /// </summary>
    public static class LitJsonUtility
    {
        public static T DeepCopy<T>(T obj)
        {
            return CopyAs<T>(obj);
        }

        /// <summary>
        /// 把对象的 JSON 读成类型 T 的新对象（如把一列读成其子类）。
        /// </summary>
        public static T CopyAs<T>(object obj)
        {
            // The result is rebuilt from JSON text, so it shares no references with the source.
            // Only what LitJson writes and reads is carried over.
            return JsonMapper.ToObject<T>(JsonMapper.ToJson(obj));
        }

        /// <summary>
        /// 手动数据列表：JSON 字符串数组。
        /// </summary>
        public static List<string> GetData(string json)
        {
            return JsonMapper.ToObject<List<string>>(json);
        }

        /// <summary>
        /// 由矩阵表格列生成明细表格中的矩阵表格。
        /// </summary>
        public static LZMarixTableDefine CreateSubTable(LZColumnDefine column)
        {
            var table = CopyAs<LZMarixTableDefine>(column);
            // When the copy has no nested type item name, the column's SourceType is used instead.
            if (string.IsNullOrEmpty(table.NestTypeItemName)) table.NestTypeItemName = column.SourceType;
            return table;
        }
    }
}
