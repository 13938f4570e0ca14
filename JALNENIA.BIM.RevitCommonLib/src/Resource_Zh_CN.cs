namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 中文资源文字
    /// </summary>
    public static class Resource_Zh_CN
    {
        /// <summary>
        /// 隔离显示当前选择集的三维视图名称
        /// </summary>
        public static string Show3DCommand_NameOf3DView => "选择集三维";
    }
}
