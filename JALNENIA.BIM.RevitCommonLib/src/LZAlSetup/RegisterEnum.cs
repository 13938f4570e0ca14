namespace JALNENIA.BIM.LZAlSetup
{
    /// <summary>
    /// 需注册(授权)的业务模块
    /// </summary>
    public enum RegisterEnum
    {
        /// <summary>
        /// 工程审查证明
        /// </summary>
        工程审查证明,
        /// <summary>
        /// 问题提示
        /// </summary>
        问题提示
    }
}
