namespace LBase
{
    /// <summary>
    /// 线条的自定义属性名称。
    /// </summary>
    public static class LCLinePupPropertys
    {
        /// <summary>
        /// 详图线上记录所属视图与中点（"视图Id-X,Y"）的文字参数名。
        /// </summary>
        public const string LineInfo = "LineInfo";
    }
}
