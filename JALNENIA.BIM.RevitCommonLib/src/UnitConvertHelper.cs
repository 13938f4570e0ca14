/*
 * Converts millimetres to Revit's internal feet, e.g. 1000 mm to about 3.281 ft.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 毫米与Revit内部单位(英尺)的换算
    /// </summary>
    public static class UnitConvertHelper
    {
        public static double MmToFeet(double mm)
        {
            return mm / 304.8;
        }
    }
}
