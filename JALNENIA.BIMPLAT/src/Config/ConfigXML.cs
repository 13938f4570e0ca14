/*
 * Reads one element's text from an XML configuration file whose path is fixed at construction.
 * Every lookup reloads and parses the whole file.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace JALNENIA.BIMPLAT.Config
{
    /// <summary>
    /// 配置文件存取类
    /// </summary>
    public class ConfigXML
    {
        private string m_strXMLFile = string.Empty;
        public ConfigXML(string strXMLFile)
        {
            m_strXMLFile = strXMLFile;
        }
        public string GetElementValue(string strElementName)
        {
            string strElementValue = string.Empty;

            XName xName = XName.Get(strElementName);
            XElement xEle;
            XmlReaderSettings settings = new XmlReaderSettings();
            // A file that contains a DTD makes the reader throw rather than load.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(m_strXMLFile, settings))
            {
                xEle = XElement.Load(reader);
            }

            // Descendants does not include the root element itself. A value is returned only when
            // exactly one element matches, so two elements with the requested name, or none, yield
            // an empty string.
            int count = (from e in xEle.Descendants(xName)
                         select e).Count();
            if (count == 1)
            {

                var elements = from e in xEle.Descendants(xName)
                               select e;

                if (!string.IsNullOrEmpty(elements.First().Value))

                    strElementValue = elements.First().Value;
            }

            return strElementValue;
        }
    }
}
