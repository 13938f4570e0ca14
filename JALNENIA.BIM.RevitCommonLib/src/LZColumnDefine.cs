/*
 * Holds the settings of one schedule column: its name, caption, data and summary types,
 * calculation expression with its parameter names, display options, and a second group of members
 * used by the table-definition and custom-column windows. FieldName and DisplayName read and write
 * ColumnName, so setting any of the three changes all of them. There are two copy paths: Copy and
 * the static Clone copy every member, while the instance Clone copies only the members from
 * Caption to IsVisible.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// One schedule column. New instances have ParameterId 0, 2 decimal places and are hidden.
    /// </summary>
    public class LZColumnDefine
    {
        /// <summary>
        /// A null here means "not set": the Caption getter then returns ColumnName, so an unset
        /// caption follows later ColumnName changes, and setting null restores that fallback.
        /// </summary>
        private string _caption;
        public string Caption { get { return _caption ?? ColumnName; } set { _caption = value; } }     //需显示在表格中的最后名称。未设时为列名。
        public string ColumnName { get; set; }
        public FieldType FieldType { get; set; }//所有数据的类型
        public ExtDataType ExtDataType { get; set; }//特殊数据的类型
        public string CatagoryName { get; set; }//构件类名称
        public TJType TongjiType { get; set; }  //统计类型
        public int ParameterId { get; set; }    //该字段在FAMILY中对应的ID
        public string CalcExpression { get; set; }//FormulaType.Number类型的字段的的字段的计算表达式
        /// <summary>
        /// FormTongji fills this either with the engine's parameter names or with the single chosen
        /// caption.
        /// </summary>
        public List<string> CalcParametersList { get; set; }//计算表达式使用的字段名称
        public LZMarixTableDefine MarixTable { get; set; }  //该字段是一张表格
        public HorizonAlignType HorAlignType { get; set; }  //水平展示格式类型
        public int PointNumber { get; set; }    //转换为文本时，保留的小数位数
        public bool IsVisible { get; set; }

        // 表格定义窗口（FormTableDefine）及计算、自定义列窗口使用的成员
        /// <summary>
        /// 字段名：与 ColumnName 是同一个值。
        /// </summary>
        public string FieldName { get { return ColumnName; } set { ColumnName = value; } }
        /// <summary>
        /// 显示名：与 ColumnName 是同一个值（表格定义中列的标题即列名）。
        /// </summary>
        public string DisplayName { get { return ColumnName; } set { ColumnName = value; } }
        public EnumColumnSoureType ColumnSourceType { get; set; }   //列的来源
        public string SourceType { get; set; }          //来源的属性名或参数标识
        public FieldType ColumnType { get; set; }       //计算、自定义列的类型
        public FieldDataType ColumnDataType { get; set; }
        public string DataType { get; set; }            //参数的数据类型名称，如“数值型”
        public EnumColumnHorAlign ColumnHorAlign;       //列的水平对齐
        public bool ColumnIsHide { get; set; }
        public bool ColumnIsNeedHide { get; set; }      //是否可以隐藏（表格中有隐藏复选框）
        public bool ColumnVisual { get; set; }
        public int ColumnAloneWidth { get; set; }
        public TJType ColumnTongji { get; set; }
        public EnumCalcType ColumnCalcType { get; set; }
        public string ColumnComments { get; set; }
        public string ColumnUid { get; set; }           //参数标识
        public string ColumnScheduleUid { get; set; }   //所属类别的 ID
        public string Formula { get; set; }             //计算公式
        /// <summary>
        /// Its initializer runs before the constructor body, so every new instance, clones from
        /// Clone() included, starts with true.
        /// </summary>
        public bool IsAscendant { get; set; } = true;   //分组时升序
        public bool IsManualInput { get; set; }
        public List<string> ManualDataList { get; set; }
        public string JsonData { get; set; }            //手动数据列表的 JSON 文本
        public object FieldValue { get; set; }          //测试公式时字段的取值

        /// <summary>
        /// 浅复制全部成员。
        /// </summary>
        public object Copy()
        {
            // Reference members such as CalcParametersList, MarixTable and ManualDataList are
            // shared between the copy and the original.
            return MemberwiseClone();
        }

        public static LZColumnDefine Clone(LZColumnDefine column)
        {
            // A null column throws NullReferenceException here.
            return (LZColumnDefine)column.Copy();
        }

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
            // The initializer runs after the constructor and overwrites its defaults. Caption is
            // read through its getter, so a source with no caption gives the clone an explicit
            // caption equal to ColumnName, which no longer follows ColumnName. The second group of
            // members, the ColumnHorAlign field included, keeps its defaults.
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
