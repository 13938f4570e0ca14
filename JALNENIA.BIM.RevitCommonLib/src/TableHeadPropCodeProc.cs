/*
 * Holds one field decoded from a table-head property code: its name and id, whether it is typed by
 * hand with its list of allowed values, and its formula, calc type, PointNumberType and remarks.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表头属性码解出的字段定义（见 LZScheduleUtils.DecodePropCode）。
    /// </summary>
    public class TableHeadPropCodeProc
    {
        public string FieldName { get; set; }
        public string FieldId { get; set; }
        public bool IsManualInput { get; set; }
        public List<string> ManualDataList { get; set; }
        public string Formula { get; set; }
        public EnumCalcType CalcType { get; set; }
        public int PointNumberType { get; set; }
        public string Comments { get; set; }
    }
}
