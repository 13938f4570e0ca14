namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 水平对齐枚举类。
    /// </summary>
    public enum HorizonAlignType
    {
        /// <summary>
        /// 默认值。
        /// </summary>
        Default = 0,
        /// <summary>
        /// 左对齐。
        /// </summary>
        Left = 1,
        /// <summary>
        /// 居中对齐。
        /// </summary>
        Middle = 2,
        /// <summary>
        /// 右对齐。
        /// </summary>
        Right = 3
    }
}
