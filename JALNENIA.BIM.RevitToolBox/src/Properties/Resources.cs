using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 程序集的图片资源（嵌入资源，空白占位图）
    /// </summary>
    internal static class Resources
    {
        internal static Icon IconEas
        {
            get
            {
                using (var s = typeof(Resources).Assembly.GetManifestResourceStream("JALNENIA.BIM.RevitToolBox.Properties.IconEas.ico"))
                {
                    return new Icon(s);
                }
            }
        }

        internal static Bitmap 加载2
        {
            get
            {
                using (var s = typeof(Resources).Assembly.GetManifestResourceStream("JALNENIA.BIM.RevitToolBox.Properties.加载2.png"))
                {
                    return new Bitmap(s);
                }
            }
        }
    }
}
