/*
 * Makes a filled region in the active view from a set of curves joined into one loop.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 在当前视图中按曲线创建填充区域
    /// </summary>
    public class FilleRegionPointFixing
    {
        private RanXFamily m_Rxf;
        private Document m_Doc;

        public FilleRegionPointFixing(RanXFamily rxf, Document doc)
        {
            m_Rxf = rxf;
            m_Doc = doc;
        }

        /// <summary>
        /// 用首个填充区域类型，以闭合曲线创建填充区域
        /// </summary>
        public FilledRegion InitCreate(CurveArray curveArray)
        {
            // Takes the first type the collector returns, not one chosen by name; First throws
            // when the document has none.
            FilledRegionType type = new FilteredElementCollector(m_Doc).OfClass(typeof(FilledRegionType)).Cast<FilledRegionType>().First();
            CurveLoop loop = new CurveLoop();
            foreach (Curve curve in curveArray)
            {
                // Curves are appended in array order, so each must start where the previous one
                // ends to form a valid loop.
                loop.Append(curve);
            }
            // Creating the region changes the document, so it needs an open transaction.
            return FilledRegion.Create(m_Doc, type.Id, m_Doc.ActiveView.Id, new List<CurveLoop> { loop });
        }
    }
}
