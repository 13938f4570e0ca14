namespace JALNENIA.BIM.Util
{
    /// <summary>
    /// 公共数据
    /// </summary>
    public static class ComUtil
    {
        /// <summary>
        /// 运行中的Revit版本名称
        /// </summary>
        public static string RevitVersion { get; set; }
    }
}
