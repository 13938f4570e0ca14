using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 族类型选择控件的类型过滤：列出哪一类别的族类型
    /// </summary>
    public interface IImageTypeParameterFilter
    {
        /// <summary>
        /// 族类型的类别
        /// </summary>
        BuiltInCategory Category { get; }
    }
}
