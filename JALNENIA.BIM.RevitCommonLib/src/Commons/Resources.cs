/*
 * Supplies icons for filter and search forms; each property returns a blank 16×16 bitmap.
 */
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib.Commons
{
    /// <summary>
    /// 过滤、搜索窗体的图片资源（空白占位图）。
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 隐藏（闭眼）图标。
        /// </summary>
        internal static Bitmap Hide
        {
            // A new bitmap is made on every read, so the caller owns each one.
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 显示（睁眼）图标。
        /// </summary>
        internal static Bitmap Visible
        {
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 刷新图标。
        /// </summary>
        internal static Bitmap Refresh
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
