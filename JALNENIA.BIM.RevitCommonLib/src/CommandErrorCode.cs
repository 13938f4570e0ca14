namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 命令执行的错误代码
    /// </summary>
    public enum CommandErrorCode
    {
        None = 0,
        /// <summary>
        /// 缺少需要的构件(没有选中管线，或管线没有穿过结构构件)
        /// </summary>
        MissElementError
    }
}
