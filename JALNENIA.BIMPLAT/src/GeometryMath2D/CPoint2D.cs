namespace JALNENIA.BIMPLAT.GeometryMath2D
{
    /// <summary>
    /// 平面上的点
    /// </summary>
    public class CPoint2D
    {
        public CPoint2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
