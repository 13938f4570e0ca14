using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 当前命令的Revit环境：命令数据与其文档分析
    /// </summary>
    public static class RevitMgr
    {
        /// <summary>
        /// 当前命令数据
        /// </summary>
        public static ExternalCommandData ComandData { get; set; }

        /// <summary>
        /// 当前文档的分析
        /// </summary>
        public static LzDocument LzDocument { get; set; }
    }
}
