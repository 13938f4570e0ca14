namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 配置数据库中的名称
    /// </summary>
    public static class Variables
    {
        /// <summary>
        /// LZTables中历史标记连接配置的表名
        /// </summary>
        public const string LoadConnectHistoryMark = "LoadConnectHistoryMark";

        /// <summary>
        /// LZConfig中路径配置的名称：族库路径、工作路径
        /// </summary>
        public static readonly string[] nameConfigpath = { "FamilyPath", "WorkPath" };
    }
}
