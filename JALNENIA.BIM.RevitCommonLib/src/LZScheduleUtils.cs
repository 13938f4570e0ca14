/*
 * Turns a '|'-separated header code into a TableHeadPropCodeProc. Segment 0 is not read.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class LZScheduleUtils
    {
        /// <summary>
        /// 解开表头属性码。属性码以 '|' 分段：类型前缀（TongJi、JISUAN）、字段名、字段标识、公式、
        /// 计算类型、小数位数、说明、手动数据（以 ',' 分隔，空为非手动输入）。缺的段取默认值。
        /// </summary>
        public static TableHeadPropCodeProc DecodePropCode(string code)
        {
            string[] parts = code.Split('|');
            // A missing segment reads as "", so short codes leave trailing fields at their
            // defaults.
            string Part(int i) => i < parts.Length ? parts[i] : "";
            // A failed parse leaves 0. For example, "TongJi|面积|A1|||2" gives CalcType 0 and
            // PointNumberType 2, with Formula and Comments empty and not manual.
            int.TryParse(Part(4), out int calcType);
            int.TryParse(Part(5), out int pointNumber);
            // Any non-empty eighth segment marks manual input. "a,b" becomes the list ["a","b"].
            string manual = Part(7);
            return new TableHeadPropCodeProc
            {
                FieldName = Part(1),
                FieldId = Part(2),
                Formula = Part(3),
                CalcType = (EnumCalcType)calcType,
                PointNumberType = pointNumber,
                Comments = Part(6),
                IsManualInput = manual != "",
                ManualDataList = manual == "" ? null : manual.Split(',').ToList()
            };
        }
    }
}
