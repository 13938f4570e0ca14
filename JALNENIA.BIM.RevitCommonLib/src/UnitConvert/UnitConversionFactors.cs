/*
 * Holds length factors and supplies the set for Revit's internal foot unit.
 */
namespace JALNENIA.BIM.RevitCommonLib.UnitConvert
{
    /// <summary>
    /// 长度换算系数：文档长度单位下一英尺、一英寸、一毫米的数值。
    /// </summary>
    public class UnitConversionFactors
    {
        public double LinearToFeet { get; set; }

        public double LinearToInch { get; set; }

        public double LinearToMM { get; set; }

        /// <summary>
        /// Revit 内部单位（英尺）的系数
        /// </summary>
        public static UnitConversionFactors DefaultFactors()
        {
            // One inch is 1/12 ≈ 0.0833 ft and one millimetre is 1/304.8 ≈ 0.00328 ft, since a
            // foot is 304.8 mm.
            return new UnitConversionFactors { LinearToFeet = 1, LinearToInch = 1.0 / 12, LinearToMM = 1 / 304.8 };
        }
    }
}
