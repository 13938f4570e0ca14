using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族类型过滤：建筑柱
    /// </summary>
    public class AssemblyFilter : IImageTypeParameterFilter
    {
        public BuiltInCategory Category
        {
            get { return BuiltInCategory.OST_Columns; }
        }
    }
}
