namespace JALNENIA.BIMPLAT.GeometryMath2D
{
    /// <summary>
    /// 二维点
    /// </summary>
    public class CPoint2D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public CPoint2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
