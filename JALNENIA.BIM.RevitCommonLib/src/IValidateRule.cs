namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 验证规则。
    /// </summary>
    public interface IValidateRule<T>
    {
        /// <summary>
        /// 值是否合法。
        /// </summary>
        bool IsValid(T value);

        /// <summary>
        /// 不合法时的提示。
        /// </summary>
        string ErrorMessage { get; }
    }
}
