using System.Collections.Generic;
using Autodesk.Revit.DB;
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Fixed name lists. Callers index some of them by position, so their order is part of the
    /// contract.
    /// </summary>
    public class LZDataDefine
    {
        public static string[] GetSystemFieldTypes()
        {
            //并不是所有数据库都支持以下数据类型
            //TINYINT;SMALLINT;INT;BIGINT;FLOAT;DOUBLE;[NUMERIC[(p,s)]，数候类型，p*10^S 
            //SERIAL, AUTOINCREMENT, INTEGER IDENTITY 数据库内部生成自增主键
            //DECIMAL[(p,s)], 精确的十进制（Oracle 使用）
            //MONEY, GENERALNUMBER Access，货币类型，2位小数
            return new string[] { "文本", "数字" };
        }
        public static List<LZColumnDefine> GetSystemInnerColumns()
        {
            var rel = new List<LZColumnDefine>();
            // Five built-in columns in category "_公共". LongSID is numeric, the floor and category
            // columns are text.
            var cols = new List<LZColumnDefine>
            {
                new LZColumnDefine(){ColumnName = LZRvtElementHelper.LZBIM_LongSID,Caption = @"_userId_", ExtDataType = ExtDataType.LongSID, FieldType = FieldType.Number,CatagoryName = "_公共"}, 
                new LZColumnDefine(){ColumnName = LZRvtElementHelper.LZBIM_CatName,Caption = @"_elementType_", ExtDataType = ExtDataType.CatName, FieldType = FieldType.Text,CatagoryName = "_公共"},
                new LZColumnDefine(){ColumnName = LZRvtElementHelper.LZBIM_Floor,Caption = @"_floorName_", ExtDataType = ExtDataType.Floor, FieldType = FieldType.Text,CatagoryName = "_公共"},
                new LZColumnDefine(){ColumnName = LZRvtElementHelper.LZBIM_FloorUp,Caption = @"_floorNameUp_", ExtDataType = ExtDataType.FloorUp, FieldType = FieldType.Text,CatagoryName = "_公共"},
                new LZColumnDefine(){ColumnName = LZRvtElementHelper.LZBIM_FloorDown,Caption = @"_floorNameDown_", ExtDataType = ExtDataType.FloorDown, FieldType = FieldType.Text,CatagoryName = "_公共"}
            };
            rel.AddRange(cols);
            return rel;
        }

        public static string [] GetTongjiNames()
        {
            // Indexed by (int)TJType in formTongji. Reordering changes which name a type maps to;
            // index 4 is "计数" and 7 is "表格".
            return new string[] { "求和", "最大值", "最小值", "平均值", "计数", "文本连接", "计算","表格" };
        }

        public static string[] GetDataTypeNames()
        {
            return new string [] { "文本", "数字" };
        }

        public static string[] GetPointNumberNames()
        {
            // Entry n names n decimal places, from 0 to 6.
            return new string[] {"无小数","保留1位", "保留2位", "保留3位", "保留4位", "保留5位", "保留6位" };
        }
        public static string[] GetHorizonAlignNames()
        {
            return new string[] { "默认值", "和英文一致", "靠左", "居中", "靠右"  };
        }

        public static string[] GetCalcTypeNames()
        {
            return new string[] { "自定义统计" };
        }

        public static string GetInvalidateFiledsChars()
        {
            //分两类，数学符号和常用缩略词，第一类的符号可以通过自动化测试；
            //第二类只能依赖后台，应用程序的通用性差;第二类的属性应该在完整信息功能之前先在后台定义一遍。
            return @"(){}+-*/^%<>=,?:'[]" + "\"";
        }
    }
}
