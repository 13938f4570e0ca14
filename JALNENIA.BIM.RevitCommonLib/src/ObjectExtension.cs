namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// object 的扩展方法。
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// 去掉首尾空白的文字；null 为空串。
        /// </summary>
        public static string ToStringTrimed(this object value)
        {
            return value == null ? "" : (value.ToString() ?? "").Trim();
        }
    }
}
