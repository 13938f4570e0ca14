/*
 * Keeps one shared instance, created when the class is first used, whose image list serves windows
 * as the small icons for selected items.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 窗口共用的图像列表
    /// </summary>
    public class ResourceManager
    {
        private static readonly ResourceManager s_instance = new ResourceManager();

        public static ResourceManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 列表中选择项的小图标
        /// </summary>
        public ImageList SelectedImgList { get; } = new ImageList();
    }
}
