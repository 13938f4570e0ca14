/*
 * Exposes values from the system configuration XML through one lazily created instance wrapping
 * ConfigXML.
 */
using JALNENIA.BIMPLAT.Config;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 系统配置文件（Config文件夹中的配置文件）的取值。
    /// </summary>
    public class ConfigurationXml
    {
        /// <summary>
        /// Created on first access, with no locking.
        /// </summary>
        private static ConfigurationXml theadmin;

        private readonly ConfigXML config;

        private ConfigurationXml(string strXMLFile)
        {
            config = new ConfigXML(strXMLFile);
        }

        /// <summary>
        /// 当前的系统配置，首次使用时取CommonFunc.GetConfigFilePath()指向的文件。
        /// </summary>
        public static ConfigurationXml Theadmin
        {
            // The file path is read only on first access; later changes to it do not reload the
            // settings.
            get { return theadmin ?? (theadmin = new ConfigurationXml(CommonFunc.GetConfigFilePath())); }
        }

        /// <summary>
        /// 功能区菜单文件名（配置文件的menu元素）。
        /// </summary>
        public string Getmenu
        {
            get { return config.GetElementValue("menu"); }
        }
    }
}
