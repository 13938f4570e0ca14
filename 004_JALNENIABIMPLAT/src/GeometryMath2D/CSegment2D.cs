namespace JALNENIA.BIMPLAT.GeometryMath2D
{
    /// <summary>
    /// 二维线段
    /// </summary>
    public class CSegment2D
    {
        public CPoint2D StartPoint { get; set; }

        public CPoint2D EndPoint { get; set; }

        public CSegment2D(CPoint2D startPoint, CPoint2D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }
}
