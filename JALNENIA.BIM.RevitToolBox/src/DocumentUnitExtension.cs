/*
 * Converts a value expressed in a given display unit to Revit internal units through UnitUtils.
 * The document itself is not consulted.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 文档单位换算扩展方法
    /// </summary>
    public static class DocumentUnitExtension
    {
        /// <summary>
        /// 把以displayUnit表示的值换算为Revit内部单位（英尺）
        /// </summary>
        public static double ConvertDisplayUnitsToInternalUnits(this Document doc, double value, DisplayUnitType displayUnit)
        {
            return UnitUtils.ConvertToInternalUnits(value, displayUnit);
        }
    }
}
