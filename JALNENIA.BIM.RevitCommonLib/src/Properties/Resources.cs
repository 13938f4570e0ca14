/*
 * Exposes an embedded PNG from this assembly as an Image.
 */
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib.Properties
{
    /// <summary>
    /// 程序集的图片资源（嵌入资源）。
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 等待动画图片（空白占位图）。
        /// </summary>
        internal static Image SaveAs
        {
            get
            {
                // Each read of the property builds a new Bitmap from a new resource stream, so the
                // caller receives its own image to dispose.
                using (var s = typeof(Resources).Assembly.GetManifestResourceStream("JALNENIA.BIM.RevitCommonLib.Properties.SaveAs.png"))
                {
                    return new Bitmap(s);
                }
            }
        }
    }
}
