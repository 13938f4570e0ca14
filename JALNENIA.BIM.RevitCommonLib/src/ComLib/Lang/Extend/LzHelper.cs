namespace ComLib.Lang.Extend
{
    /// <summary>
    /// 颜色等值的文字转换。
    /// </summary>
    public static class LzHelper
    {
        /// <summary>
        /// 颜色转为 "#RRGGBB"。
        /// </summary>
        public static string ColorToHex(System.Drawing.Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }
}
