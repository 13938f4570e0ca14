/*
 * Builds statistic column definitions of calculated type, either from a decoded table-head field
 * or empty for a new column, and hands them back to the statistic window.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 统计列的定义，由统计窗口（FormTongji）编辑。
    /// </summary>
    public class TongjiFieldDef : LZColumnDefine
    {
        public static TongjiFieldDef CreateTongjiFieldDefine(TableHeadPropCodeProc head)
        {
            if (head == null) return null;
            // Only name, id, formula, PointNumberType and comments are copied, and the field name
            // serves as both column name and caption.
            return new TongjiFieldDef
            {
                ColumnSourceType = EnumColumnSoureType.Calc,
                ColumnName = head.FieldName,
                Caption = head.FieldName,
                ColumnUid = head.FieldId,
                CalcExpression = head.Formula,
                PointNumber = head.PointNumberType,
                ColumnComments = head.Comments
            };
        }

        public static TongjiFieldDef CreateNewField()
        {
            return new TongjiFieldDef { ColumnSourceType = EnumColumnSoureType.Calc };
        }

        /// <summary>
        /// 统计窗口预选的列；新建的统计列没有。
        /// </summary>
        public LZColumnDefine GenerateFormTongjiDef()
        {
            // A column from CreateNewField has no Caption, so it yields null here.
            return string.IsNullOrEmpty(Caption) ? null : this;
        }

        public TongjiFieldDef GenerateTongjiFieldDef()
        {
            return this;
        }
    }
}
