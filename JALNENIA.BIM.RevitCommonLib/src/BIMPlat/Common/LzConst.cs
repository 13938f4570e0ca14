namespace JALNENIA.BIMPlat.Common
{
    /// <summary>
    /// 常用常数。
    /// </summary>
    public static class LzConst
    {
        /// <summary>
        /// 每毫米的英尺数（Revit 内部长度单位为英尺）。
        /// </summary>
        public const double FootPerMillimeter = 1 / 304.8;
    }
}
