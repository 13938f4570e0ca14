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
        public static double GetLengthRatio(LengthUnitType lengthUnit)
        {
            // mm gives 304.8 * 12 = 3657.6, cm 365.76, m 3.6576, inch 12, ft or any other unit 1.
            double fReturn;
            switch (lengthUnit)
            {
                case LengthUnitType.mm:
                    fReturn = 304.8 * 12;
                    break;
                case LengthUnitType.cm:
                    fReturn = 30.48 * 12;
                    break;
                case LengthUnitType.m:
                    fReturn = 0.3048 * 12;
                    break;
                case LengthUnitType.inch:
                    fReturn = 12;
                    break;
                default:
                    fReturn = 1;
                    break;
            }
            return fReturn;
        }

        /// <summary>
        /// The factors of the given document's length unit; a unit not listed keeps the
        /// DefaultFactors values.
        /// </summary>
        public static UnitConversionFactors GetFromMeterToInchRatios(Document rvtDoc)
        {
            UnitConversionFactors fFactors = UnitConversionFactors.DefaultFactors();

            Units documentUnits = rvtDoc.GetUnits();
            FormatOptions formatOptions = documentUnits.GetFormatOptions(UnitType.UT_Length);
            ForgeTypeId lengthUnitForgeTypeId = formatOptions.GetUnitTypeId();

            switch (lengthUnitForgeTypeId.TypeId)
            {
                case "autodesk.unit.unit:millimeters":
                    fFactors.LinearToFeet = 304.8;
                    fFactors.LinearToInch = 25.4;
                    fFactors.LinearToMM = 1.0;
                    break;
                case "autodesk.unit.unit:centimeters":
                    fFactors.LinearToFeet = 30.48;
                    fFactors.LinearToInch = 2.54;
                    fFactors.LinearToMM = 0.1;
                    break;
                case "autodesk.unit.unit:decimeters":
                    fFactors.LinearToFeet = 3.048;
                    fFactors.LinearToInch = 0.254;
                    fFactors.LinearToMM = 0.01;
                    break;
                case "autodesk.unit.unit:meters":
                    // 1 ft = 0.3048 m and 1 in = 0.0254 m.
                    fFactors.LinearToFeet = 0.3048;
                    fFactors.LinearToInch = 0.0254;
                    fFactors.LinearToMM = 0.001;
                    break;
                case "autodesk.unit.unit:feet":
                    fFactors.LinearToFeet = 1;
                    fFactors.LinearToInch = 12;
                    fFactors.LinearToMM = 304.8;
                    break;
                case "autodesk.unit.unit:fractionalInches":
                case "autodesk.unit.unit:decimalInches":
                    fFactors.LinearToFeet = 1.0 / 12;
                    fFactors.LinearToInch = 1;
                    fFactors.LinearToMM = 25.4;
                    break;
                default:
                    break;
            }

            return fFactors;
        }

        /// <summary>
        /// A foot is 12 inches.
        /// </summary>
        public static double InchesToFeet(double inches)
        {
            // 英寸（in）转换为英尺（ft）
            return inches / 12.0;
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
