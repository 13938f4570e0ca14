/*
 * Declares an opening kind enumeration and a struct that pairs one opening element with a list of
 * element ids.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 洞口类型
    /// </summary>
    public enum OpeningType
    {
        Rectangle,//矩形族
        Circular,//圆形族
        Offset   //管线偏移
    }
    public struct OpeingData
    {
        public Element m_opening;
        /// <summary>
        /// A default struct value leaves this list null, so it must be created before ids are
        /// added.
        /// </summary>
        public List<ElementId> m_pipelist;
    }
}
