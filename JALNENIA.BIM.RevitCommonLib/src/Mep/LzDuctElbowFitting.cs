using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 风管弯头处的标注线。
    /// </summary>
    public static class LzDuctElbowFitting
    {
        /// <summary>
        /// 在当前视图中从 origin 沿 dir 画一条详图线（dir 的长度即线长），需在事务中调用。
        /// </summary>
        public static DetailLine CreateLineAccordingToStyle(Document doc, XYZ origin, XYZ dir)
        {
            return doc.Create.NewDetailCurve(doc.ActiveView, Line.CreateBound(origin, origin + dir)) as DetailLine;
        }
    }
}
