/*
 * Turns a Revit parameter's value into text according to its storage type, using defaultValue for
 * a missing parameter or one with no value.
 */
using System.Globalization;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 参数值的文字形式。
    /// </summary>
    public static class IParameterHelper
    {
        /// <summary>
        /// 参数值转为文字：文字参数为其文字，数值为显示的值，Id 为所指元素的名称；没有值时返回 defaultValue。
        /// </summary>
        public static string ConvertParameterToString(Parameter parameter, string defaultValue)
        {
            if (parameter == null || !parameter.HasValue)
                return defaultValue;
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    return parameter.AsString();
                case StorageType.Integer:
                    // Integers are formatted with the invariant culture, e.g. -5 becomes "-5" on
                    // any locale.
                    return parameter.AsInteger().ToString(CultureInfo.InvariantCulture);
                default:
                    // Double and ElementId values go through AsValueString, falling back to
                    // defaultValue when it gives null.
                    return parameter.AsValueString() ?? defaultValue;
            }
        }
    }
}
