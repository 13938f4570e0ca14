namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 计算表达式的 C# 基础代码模板。
    /// </summary>
    public static class CSBaseCode
    {
        /// <summary>
        /// {0}：参与计算的字段声明，形如 “var X = 0;var Y = 0”；CSCodeParse 从中读出字段标识符。
        /// </summary>
        public const string strCalcCode = "{0};";
    }
}
