using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 开孔的主体构件及其所在模型
    /// </summary>
    public class OpenElementFrame
    {
        /// <summary>
        /// 开孔主体构件
        /// </summary>
        public Element HostElement { get; set; }

        /// <summary>
        /// 主体在链接模型中时的链接数据；在当前文档中时为null
        /// </summary>
        public HostLinkData LinkModelData { get; set; }

        /// <summary>
        /// 当前主体使用的链接数据缓存
        /// </summary>
        public HostLinkData LinkData { get; set; }

        /// <summary>
        /// 放弃当前主体构件
        /// </summary>
        public void DelHostEle()
        {
            HostElement = null;
        }
    }
}
