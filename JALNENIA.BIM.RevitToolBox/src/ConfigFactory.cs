using JALNENIA.BIMPLAT.Config;

namespace RevitAddInUtility.Config
{
    /// <summary>
    /// 配置文件工厂: one configuration file for the whole add-in, read through ConfigXML; a key
    /// is the name of an element that occurs once in the file.
    /// </summary>
    public class ConfigFactory
    {
        private readonly ConfigXML m_config;

        private ConfigFactory(string strConfigFile)
        {
            m_config = new ConfigXML(strConfigFile);
        }

        /// <summary>
        /// Null until Initialize is called.
        /// </summary>
        public static ConfigFactory Instance { get; private set; }

        public static void Initialize(string strConfigFile)
        {
            Instance = new ConfigFactory(strConfigFile);
        }

        /// <summary>
        /// The key's value, or "" when the key is missing or stands more than once.
        /// </summary>
        public string GetConfigValue(string strKey)
        {
            return m_config.GetElementValue(strKey);
        }
    }
}
