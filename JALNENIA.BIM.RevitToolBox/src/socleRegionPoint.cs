using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坐标符号的底座填充区域
    /// </summary>
    public class socleRegionPoint
    {
        private Document m_Doc;

        public socleRegionPoint(Document doc)
        {
            m_Doc = doc;
        }

        /// <summary>
        /// 以点为下顶点创建边长300的三角形底座
        /// </summary>
        public FilledRegion CreateSocleRegionTwo(XYZ point)
        {
            XYZ left = new XYZ(point.X - 150 / 304.8, point.Y + 300 / 304.8, point.Z);
            XYZ right = new XYZ(point.X + 150 / 304.8, point.Y + 300 / 304.8, point.Z);
            CurveArray curveArray = new CurveArray();
            curveArray.Append(Line.CreateBound(point, left));
            curveArray.Append(Line.CreateBound(left, right));
            curveArray.Append(Line.CreateBound(right, point));
            return new FilleRegionPointFixing(new RanXFamily(), m_Doc).InitCreate(curveArray);
        }
    }
}
