using Autodesk.Revit.DB;
using System;

namespace JALNENIA.BIM.RevitToolBox.UnitConvert
{
#pragma warning disable
    /// <summary>
    /// 单位转换
    /// </summary>
    public class Convert
    {
        public Convert()
        {

        }

        /// <summary>
        /// Worked values: MM gives 304.8 * 12 = 3657.6, CM gives 365.76, M gives 3.6576, INCH gives
        /// 12, and FEET or any other unit gives 1.
        /// </summary>
        public static double GetLengthRatio(LengthUnitType lengthUnit)
        {
            double fReturn;
            switch (lengthUnit)
            {
                case LengthUnitType.MM:
                    fReturn = 304.8 * 12;
                    break;
                case LengthUnitType.CM:
                    fReturn = 30.48 * 12;
                    break;
                case LengthUnitType.M:
                    fReturn = 0.3048 * 12;
                    break;
                case LengthUnitType.INCH:
                    fReturn = 12;
                    break;
                case LengthUnitType.FEET:
                    fReturn = 1;
                    break;
                default:
                    fReturn = 1;
                    break;
            }
            return fReturn;
        }

        /// <summary>
        /// Requires an active model. If GetActiveModel does not return a Document, rvtDoc is null
        /// and GetUnits throws.
        /// </summary>
        public static UnitConversionFactors GetFromMeterToInchRatios()
        {
            Document rvtDoc = CommonApp.mgr.GetActiveModel() as Autodesk.Revit.DB.Document;

            UnitConversionFactors fFactors = UnitConversionFactors.DefaultFactors();

            Units documentUnits = rvtDoc.GetUnits();
            FormatOptions formatOptions = documentUnits.GetFormatOptions(UnitType.UT_Length);
            ForgeTypeId lengthUnitForgeTypeId = formatOptions.GetUnitTypeId();

            // The match is on the exact unit type id string. Any unit not listed keeps the
            // DefaultFactors values.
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
                    // 1 ft = 0.3048 m and 1 in = 0.0254 m, so a metre-based model uses these
                    // factors.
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
        /// For example, 30 in / 12 = 2.5 ft.
        /// </summary>
        public static double InchesToFeet(double inches)
        {
            // 英寸（in）转换为英尺（ft）
            double feetValue = inches / 12.0;

            return feetValue;
        }
    }
}
