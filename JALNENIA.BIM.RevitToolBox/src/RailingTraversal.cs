/*
 * Turns a list of element ids into start and end point pairs, keeping only the ids that resolve to
 * detail lines in the given document.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 遍历图元中的详图线
    /// </summary>
    public class RailingTraversal
    {
        private RanXFamily m_Rxf;

        public RailingTraversal(RanXFamily rxf)
        {
            m_Rxf = rxf;
        }

        /// <summary>
        /// 取编号列表中的详图线，其它图元跳过
        /// </summary>
        public List<RanXDetailLine> GetDetailLinesForId(Document doc, List<ElementId> listEleId)
        {
            List<RanXDetailLine> lines = new List<RanXDetailLine>();
            foreach (ElementId id in listEleId)
            {
                // The as cast yields null both for other element kinds and for ids GetElement
                // cannot find, so both are skipped rather than failing.
                DetailLine detailLine = doc.GetElement(id) as DetailLine;
                if (detailLine != null)
                {
                    Curve curve = detailLine.GeometryCurve;
                    // Only the two end points of GeometryCurve are kept, so an arc detail line is
                    // reduced to its chord; output order follows the input id order.
                    lines.Add(new RanXDetailLine { StartPoint = curve.GetEndPoint(0), EndPoint = curve.GetEndPoint(1) });
                }
            }
            return lines;
        }
    }
}
