namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 验证的类型。
    /// </summary>
    public enum ValidationType
    {
        /// <summary>
        /// 验证控件的文字。
        /// </summary>
        TextType
    }
}
