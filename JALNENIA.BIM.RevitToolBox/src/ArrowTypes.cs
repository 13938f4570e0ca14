using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 文档中的引线箭头类型
    /// </summary>
    public class ArrowTypes
    {
        private Document m_Doc;

        public ArrowTypes(Document doc)
        {
            m_Doc = doc;
        }

        /// <summary>
        /// 枚举文档中带箭头样式参数的类型，按文档中的顺序
        /// </summary>
        public IEnumerable<ElementType> EnuArrowTypes()
        {
            return new FilteredElementCollector(m_Doc).WhereElementIsElementType().Cast<ElementType>()
                .Where(type => type.get_Parameter(BuiltInParameter.ARROW_TYPE) != null);
        }
    }
}
