namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 验证规则的级别：级别小的规则先验证，失败的第一条规则的提示显示在控件上。
    /// </summary>
    public enum ControlValidationLevel
    {
        /// <summary>
        /// 错误。
        /// </summary>
        Error = 0,
        /// <summary>
        /// 格式错误。
        /// </summary>
        Warning = 1
    }
}
