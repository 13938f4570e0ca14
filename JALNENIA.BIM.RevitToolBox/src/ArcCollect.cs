using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 曲线关系判断
    /// </summary>
    public static class ArcCollect
    {
        /// <summary>
        /// 以 curve 为参照，判断 other 是否贴合在 curve 上：other 的两个端点到 curve 的距离都不大于容差
        /// </summary>
        public static bool TangentF(Curve curve, Curve other, double tolerance)
        {
            return curve.Distance(other.GetEndPoint(0)) <= tolerance && curve.Distance(other.GetEndPoint(1)) <= tolerance;
        }
    }
}
