/*
 * Parses text into Revit values: six hex digits into a Color, and comma-separated numbers into an
 * XYZ point.
 */
using System;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 文字与 Revit 值（颜色、点）之间的转换。
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// "RRGGBB"（十六进制）转为 Revit 颜色。
        /// </summary>
        public static Color StringToRGB(string text)
        {
            // Reads exactly the first six characters as three hex pairs, e.g. "FF8000" gives 255,
            // 128, 0; a leading '#' or fewer than six characters throws.
            return new Color(Convert.ToByte(text.Substring(0, 2), 16), Convert.ToByte(text.Substring(2, 2), 16), Convert.ToByte(text.Substring(4, 2), 16));
        }

        /// <summary>
        /// "x,y,z"（可带括号）转为点。
        /// </summary>
        public static XYZ StringToXYZ(string text)
        {
            // Example: " (1.5, 2,3) " trims to "1.5, 2,3" and parses to 1.5, 2, 3; invariant
            // culture keeps '.' as the decimal point, extra values are ignored and fewer than
            // three throw.
            double[] v = text.Trim().Trim('(', ')').Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v[2]);
        }
    }
}
