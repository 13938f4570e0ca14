namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 长度单位转换
    /// </summary>
    public static class LengthExtension
    {
        /// <summary>
        /// 毫米转英尺 (Revit's internal length unit)
        /// </summary>
        public static double toFeet(this double millimeter)
        {
            return millimeter / 304.8;
        }

        /// <summary>
        /// 英尺转毫米
        /// </summary>
        public static double toMM(this double feet)
        {
            return feet * 304.8;
        }

        /// <summary>
        /// 英尺转米
        /// </summary>
        public static double toMeter(this double feet)
        {
            return feet * 0.3048;
        }
    }
}
