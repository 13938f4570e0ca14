using Autodesk.Revit.DB;

namespace LEE.Util
{
    /// <summary>
    /// 常用的元素过滤器。
    /// </summary>
    public static class CommonFilters
    {
        /// <summary>
        /// 详图线。
        /// </summary>
        public static CommonFilter DetailCurve { get; } = new CommonFilter(new CurveElementFilter(CurveElementType.DetailCurve));
    }
}
