using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 非模式窗口的结果缓存(单例)
    /// </summary>
    public class WindowCache
    {
        public static readonly WindowCache Instance = new WindowCache();

        private readonly Dictionary<WindowKey, string> m_windowData = new Dictionary<WindowKey, string>();

        public void SetWindowData(WindowKey key, string data)
        {
            m_windowData[key] = data;
        }
    }
}
