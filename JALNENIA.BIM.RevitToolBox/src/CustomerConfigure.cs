namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// 面向用户的显示配置
    /// </summary>
    public static class CustomerConfigure
    {
        /// <summary>
        /// 提示框的标题
        /// </summary>
        public static string Information = "提示";
    }
}
