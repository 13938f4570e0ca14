using System.Xml.Linq;

namespace JALNENIA.BIMPLAT.RevitExtUI
{
    /// <summary>
    /// 注册服务配置: the registration service file named by the RegFile key of the add-in's
    /// configuration, read when it is created; a missing or malformed file throws.
    /// </summary>
    public class RegInitConfig
    {
        private readonly XElement m_settings;

        public RegInitConfig(string strRegFile)
        {
            m_settings = XElement.Load(strRegFile);
        }
    }
}
