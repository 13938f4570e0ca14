using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 非模式窗口的结果缓存(单例)
    /// </summary>
    public class WindowCache
    {
        public static readonly WindowCache Instance = new WindowCache();

        private readonly Dictionary<JanwnKey, string> m_janwnData = new Dictionary<JanwnKey, string>();

        public void SetJanwnData(JanwnKey key, string data)
        {
            m_janwnData[key] = data;
        }
    }
}
