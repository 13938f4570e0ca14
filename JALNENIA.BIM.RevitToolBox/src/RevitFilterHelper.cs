/*
 * Wraps one document and returns every element in it that is not an element type, as a plain list
 * the caller can filter further.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 文档中可高亮(隔离显示)的构件
    /// </summary>
    public class RevitFilterHelper
    {
        private readonly Document m_doc;

        public RevitFilterHelper(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// 文档中的全部构件(不含类型)
        /// </summary>
        public List<Element> GetElementsId()
        {
            // The list is built fresh on each call, so changing it does not affect the document or
            // later calls.
            return new FilteredElementCollector(m_doc).WhereElementIsNotElementType().ToElements().ToList();
        }
    }
}
