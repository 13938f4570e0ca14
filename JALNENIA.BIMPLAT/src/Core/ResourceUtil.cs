using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 资源工具：从已加载的程序集的嵌入资源中取图标
    /// </summary>
    public static class ResourceUtil
    {
        /// <summary>
        /// 名为 fileName 的嵌入图标；没有时为 null
        /// </summary>
        public static Icon GetIcon(string fileName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase));
                if (name != null)
                {
                    using (Stream stream = assembly.GetManifestResourceStream(name))
                    {
                        return new Icon(stream);
                    }
                }
            }
            return null;
        }
    }
}
