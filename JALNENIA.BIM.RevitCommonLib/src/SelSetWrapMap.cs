using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System.Xml.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// document and path fixed static configuration file
    /// </summary>
    public class SelSetWrapMap : Dictionary<string, SelSetWrap>
    {
        //file path & document
        private string m_path;
        private XDocument m_xdoc;
        private Document m_doc;

        /// <summary> the document that xml file configurated for </summary>
        public Document Document { get { return m_doc; } set { m_doc = value; } }

        /// <summary>
        /// Keys compare case-insensitively under the current culture, so two "dicipline" nodes
        /// whose names differ only in case make base.Add throw ArgumentException.
        /// </summary>
        public SelSetWrapMap(string xmlPath, Document doc) : base(StringComparer.CurrentCultureIgnoreCase)
        {
            this.m_path = xmlPath;
            this.m_doc = doc;
            // The whole file is read here, so a missing file, bad XML or a root without a
            // "selSetMap" child fails the constructor.
            this.m_xdoc = XDocument.Load(m_path, LoadOptions.None);

            foreach (var n1 in m_xdoc.Root.Element("selSetMap").Elements("dicipline"))
            {
                SelSetWrap wrap = new SelSetWrap(n1.GetAttr("name"), this.Document);
                wrap.Disciplines = n1.Elements("cn").Select(ToCategory).ToList();
                wrap.DisciplineFilters = n1.Elements("fn").Select(ToFilter).ToList();
                wrap.DicInfos = n1.Elements("dn").Select(ToDicipline).ToList();

                // Each discipline name must be unique in the file; a repeated name throws instead
                // of replacing the earlier entry.
                base.Add(wrap.Name, wrap);
            }
        }

        /// <summary> output the current content back to Xml file </summary>
        public void WriteBack()
        {
        }

        private static BuiltInCategory ToCategory(XElement cn) // category convert
        {
            // Enum.Parse is case-sensitive here; text that names no BuiltInCategory member throws
            // ArgumentException.
            return (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), cn.Value);
        }

        private static Dicipline ToDicipline(XElement dn) // dicipline convert
        {
            Dicipline dic = new Dicipline(dn.GetAttr("name"));
            dic.Filters = dn.Elements("fn").Select(ToFilter).ToList();
            dic.DisFilterLogicOp = dn.GetAttr("logicOp");
            return dic;
        }

        private static Filter ToFilter(XElement fn) //filter convert
        {
            return new Filter(fn.GetAttr("name")
                , fn.GetAttr("attr")
                , fn.GetAttr("value")
                , fn.GetAttr("formula")
                );
        }
    }
}
