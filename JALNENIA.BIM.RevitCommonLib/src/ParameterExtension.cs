/*
 * Sets a built-in parameter on an element by converting the value to the parameter's storage type,
 * and reports failure through the return value.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 参数赋值的扩展方法。
    /// </summary>
    public static class ParameterExtension
    {
        /// <summary>
        /// 按内置参数给元素赋值，值按参数的存储类型转换；元素没有该参数或参数只读时返回false。
        /// </summary>
        public static bool SetParameterValue(this Element element, BuiltInParameter builtInParameter, object value)
        {
            Parameter parameter = element.get_Parameter(builtInParameter);
            if (parameter == null || parameter.IsReadOnly) return false;

            switch (parameter.StorageType)
            {
                case StorageType.Double: return parameter.Set(Convert.ToDouble(value));
                case StorageType.Integer: return parameter.Set(Convert.ToInt32(value));
                // ElementId storage needs an ElementId value; the cast throws for any other type.
                case StorageType.ElementId: return parameter.Set((ElementId)value);
                default: return parameter.Set(Convert.ToString(value));
            }
        }
    }
}
