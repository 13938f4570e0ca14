/*
 * Converts Revit internal lengths, which are in feet, to millimetres rounded to a chosen number of
 * decimal places.
 */
using System;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class Command
    {
        /// <summary>
        /// 内部单位（英尺）换算
        /// </summary>
        public static class ConvertHelper
        {
            /// <summary>
            /// 英尺换算为毫米，保留digits位小数
            /// </summary>
            public static double ConvertFromInternalUnitsToMm(double value, int digits)
            {
                // One foot is exactly 304.8 mm, so 1.5 with digits 0 gives 457.2, which rounds to
                // 457; midpoint values round to the even neighbour by default.
                return Math.Round(value * 304.8, digits);
            }
        }
    }
}
