/*
 * Holds the millimetres-per-foot factor used to turn millimetres into Revit's internal feet.
 */
namespace AecModel.Utils
{
    public static class LzConvert
    {
        /// <summary>
        /// 每英尺的毫米数：毫米值除以它得到Revit内部的英尺值
        /// </summary>
        public const double ScaleVal = 304.8;
    }
}
