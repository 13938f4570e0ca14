namespace JALNENIA.BIMPLAT.GeometryMath2D
{
    /// <summary>
    /// 平面上的圆弧：自起点逆时针转过圆心角 m_Angle 到终点
    /// </summary>
    public class CArc2D : CSegment2D
    {
        /// <summary>
        /// 圆心角（弧度，逆时针为正）
        /// </summary>
        public double m_Angle;

        public CArc2D(CPoint2D startPoint, CPoint2D endPoint, double angle)
            : base(startPoint, endPoint)
        {
            m_Angle = angle;
        }
    }
}
