using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族类型过滤：结构柱
    /// </summary>
    public class ColumnsFilter : IImageTypeParameterFilter
    {
        /// <summary>
        /// Limits family types to the structural column category; the category is fixed.
        /// </summary>
        public BuiltInCategory Category
        {
            get { return BuiltInCategory.OST_StructuralColumns; }
        }
    }
}
