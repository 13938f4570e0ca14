/*
 * A lazily created single instance that converts an angle in degrees to its sine.
 */
using System;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 角度换算
    /// </summary>
    public class StringConvertMethod
    {
        private static StringConvertMethod instance;

        private StringConvertMethod()
        {
        }

        public static StringConvertMethod GetInstance()
        {
            return instance ?? (instance = new StringConvertMethod());
        }

        /// <summary>
        /// 角度（度）的正弦值
        /// </summary>
        public double ConvertAngleToSin(double degrees)
        {
            // For example, 30 degrees becomes π/6 radians, whose sine is about 0.5.
            return Math.Sin(degrees * Math.PI / 180);
        }
    }
}
