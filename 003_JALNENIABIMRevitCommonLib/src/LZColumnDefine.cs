using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// One schedule column. New instances have ParameterId 0, 2 decimal places and are hidden.
    /// </summary>
    public class LZColumnDefine
    {
        public string Caption { get; set; }     //需显示在表格中的最后名称。
        public string ColumnName { get; set; }
        public FieldType FieldType { get; set; }//所有数据的类型
        public ExtDataType ExtDataType { get; set; }//特殊数据的类型
        public string CatagoryName { get; set; }//构件类名称
        public TJType TongjiType { get; set; }  //统计类型
        public int ParameterId { get; set; }    //该字段在FAMILY中对应的ID
        public string CalcExpression { get; set; }//FormulaType.Number类型的字段的的字段的计算表达式
        public List<string> CalcParametersList { get; set; }//计算表达式使用的字段名称
        public LZMarixTableDefine MarixTable { get; set; }  //该字段是一张表格
        public HorizonAlignType HorAlignType { get; set; }  //水平展示格式类型
        public int PointNumber { get; set; }    //转换为文本时，保留的小数位数
        public bool IsVisible { get; set; }

        public LZColumnDefine()
        {
            ParameterId = 0;
            MarixTable = LZMarixTableDefine.TableNothing;
            HorAlignType = HorizonAlignType.Default;
            PointNumber = 2;
            IsVisible = false;
        }

        /// <summary>
        /// Shallow copy: CalcParametersList is the same list object, so changing its items shows in
        /// both the copy and the original.
        /// </summary>
        public LZColumnDefine Clone()
        {
            var clone = new LZColumnDefine()
            {
                Caption = this.Caption,
                FieldType = this.FieldType,
                ExtDataType = this.ExtDataType,
                ColumnName = this.ColumnName,
                CatagoryName = this.CatagoryName,
                TongjiType = this.TongjiType,
                ParameterId = this.ParameterId,
                CalcExpression = this.CalcExpression,
                CalcParametersList = this.CalcParametersList,
                MarixTable = this.MarixTable,
                HorAlignType = this.HorAlignType,
                PointNumber = this.PointNumber,
                IsVisible = this.IsVisible
            };
            return clone;
        }
    }
}
