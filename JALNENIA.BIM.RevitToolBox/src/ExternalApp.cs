using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插件的公共资源
    /// </summary>
    public static class ExternalApp
    {
        /// <summary>
        /// 窗体图标
        /// </summary>
        public static Icon IconBig
        {
            get { return Resources.IconEas; }
        }
    }
}
