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
    }
}
