namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 异常提示文本
    /// </summary>
    public static class ExternalExceptions
    {
        /// <summary>
        /// 事务未处于启动状态，或提交后无法再次启动
        /// </summary>
        public const string RepeatTransactionException = "事务未启动或无法重新启动。";
    }
}
