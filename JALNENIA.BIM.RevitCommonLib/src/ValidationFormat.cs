namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 文本格式枚举类。
    /// </summary>
    public enum ValidationFormat
    {
        /// <summary>
        /// 整数
        /// </summary>
        Integer,
        /// <summary>
        /// 正整数。
        /// </summary>
        PositiveInteger,
        /// <summary>
        /// 非负整数。
        /// </summary>
        NonNegativeInteger,
        /// <summary>
        /// 浮点数。
        /// </summary>
        Floating,
        /// <summary>
        /// 正浮点数。
        /// </summary>
        PositiveFloating,
        /// <summary>
        /// 非负浮点数。
        /// </summary>
        NonNegativeFloating,
        /// <summary>
        /// 电子邮件地址。
        /// </summary>
        Email
    }
}
