using System;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.UnitConvert
{
    /// <summary>
    /// Static length helpers. Inside this namespace the name Convert resolves to this class before
    /// System.Convert, so code here must write System.Convert in full to reach the framework one.
    /// </summary>
    public class Convert
    {
        /// <summary>
        /// Takes one of the five LengthUnitType members, ft through mm, and returns a double ratio.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetLengthRatio(LengthUnitType lengthUnit)
        {
            throw new System.ApplicationException();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UnitConversionFactors GetFromMeterToInchRatios()
        {
            throw new System.ApplicationException();
        }

        /// <summary>
        /// A foot is 12 inches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double InchesToFeet(double inches)
        {
            throw new System.ApplicationException();
        }
    }

    /// <summary>
    ///  度量值转换枚举
    /// </summary>
    public enum LengthUnitType
    {
        /// <summary>
        /// 英尺
        /// </summary>
        ft,
        /// <summary>
        /// 英寸
        /// </summary>
        inch,
        /// <summary>
        /// 米
        /// </summary>
        m,
        /// <summary>
        /// 厘米
        /// </summary>
        cm,
        /// <summary>
        /// 毫米
        /// </summary>
        mm
    }
}
