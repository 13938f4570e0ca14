namespace JALNENIA.BIMPLAT.GeometryMath2D
{
    /// <summary>
    /// 平面上的线段：起点到终点
    /// </summary>
    public class CSegment2D
    {
        public CSegment2D(CPoint2D startPoint, CPoint2D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public CPoint2D StartPoint { get; set; }

        public CPoint2D EndPoint { get; set; }

        public double StartX => StartPoint.X;

        public double StartY => StartPoint.Y;

        public double EndX => EndPoint.X;

        public double EndY => EndPoint.Y;
    }
}
