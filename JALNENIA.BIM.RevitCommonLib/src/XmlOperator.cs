using System;
using System.Collections.Generic;
using System.Xml;

namespace JALNENIA.RevitLib_LZ.RevitLib_LZ
{
    /// <summary>
    /// 读取Revit快捷键文件 (RevitKeyboardShortcuts.xml)
    /// </summary>
    public class XmlOperator
    {
        private XmlDocument m_xmlDoc = new XmlDocument();

        /// <summary>
        /// Loads the shortcuts file; a missing or malformed file throws.
        /// </summary>
        public void LoadXml(string strXmlFile)
        {
            m_xmlDoc.Load(strXmlFile);
        }

        /// <summary>
        /// One row for each ShortcutItem of the command, holding its keys ("LL#LV" gives LL, LV).
        /// An add-in command is matched by the last '%' part of its CommandId, after every
        /// CustomCtrl_ is removed, e.g. CustomCtrl_%CustomCtrl_%Tab%Panel%CallLevel matches CallLevel.
        /// </summary>
        public List<string[]> SelectNodes2(string strCommandId)
        {
            List<string[]> listRows = new List<string[]>();
            foreach (XmlElement item in m_xmlDoc.SelectNodes("//ShortcutItem"))
            {
                string strId = item.GetAttribute("CommandId").Replace("CustomCtrl_", string.Empty);
                string strName = strId.Substring(strId.LastIndexOf('%') + 1);
                string strKeys = item.GetAttribute("Shortcuts");
                if ((strId == strCommandId || strName == strCommandId) && strKeys != string.Empty)
                {
                    listRows.Add(strKeys.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
            return listRows;
        }
    }
}
