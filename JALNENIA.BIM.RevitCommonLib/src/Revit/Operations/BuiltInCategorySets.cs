using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 常用的类别集合。
    /// </summary>
    public static class BuiltInCategorySets
    {
        /// <summary>
        /// 管线类（类型为MEPCurveType）的类别：管道、风管、桥架、线管。
        /// </summary>
        public static readonly BuiltInCategory[] PipeCurves =
        {
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Conduit
        };
    }
}
