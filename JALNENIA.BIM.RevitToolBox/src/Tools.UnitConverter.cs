/*
 * A single, eagerly created converter into Revit's internal feet. Only millimetre-to-foot is
 * handled; every other conversion type returns the value unchanged.
 */
using JALNENIA.BIM.RevitToolBox;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    public static partial class Tools
    {
        /// <summary>
        /// 单位换算：界面单位到Revit内部单位（英尺）
        /// </summary>
        public class UnitConverter
        {
            private static readonly UnitConverter s_instance = new UnitConverter();

            private UnitConverter() { }

            public static UnitConverter Instance
            {
                get { return s_instance; }
            }

            /// <summary>
            /// 按换算方式换算为内部单位
            /// </summary>
            public double ConvertToSystemUnit(double value, UnitConveterEnum converterType)
            {
                switch (converterType)
                {
                    case UnitConveterEnum.MillimeterToFoot:
                        // There are 304.8 mm in a foot, so 3048 becomes 10.
                        return value / 304.8;
                    default:
                        return value;
                }
            }
        }
    }
}
