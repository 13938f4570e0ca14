/*
 * Defines a user-made calculated column; new fields start with a calculated source and the custom
 * calculated field type.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 自定义列的定义，由自定义列窗口（FormCustom）编辑。
    /// </summary>
    public class CustomFieldDef : LZColumnDefine
    {
        public static CustomFieldDef CreateNewField()
        {
            return new CustomFieldDef { ColumnSourceType = EnumColumnSoureType.Calc, ColumnType = FieldType.CalcCustomCol };
        }

        /// <summary>
        /// Returns this same instance, not a copy.
        /// </summary>
        public CustomFieldDef GenerateCustomFieldDef()
        {
            return this;
        }
    }
}
