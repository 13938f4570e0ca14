/*
 * Geometry helpers for dimension point picking: a test for a direction along Y, a level's
 * elevation point, and edge end points.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标注取点用的几何扩展方法
    /// </summary>
    public static class MarkGeometryExtension
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// 方向在平面上竖直（沿Y轴）
        /// </summary>
        public static bool IsVertical(this XYZ direction)
        {
            // Both (0,1,0) and (0,−1,0) pass. A zero vector fails because Y must exceed the
            // tolerance.
            return System.Math.Abs(direction.X) < Tolerance && System.Math.Abs(direction.Z) < Tolerance && System.Math.Abs(direction.Y) > Tolerance;
        }

        /// <summary>
        /// 标高所在高度上的点（原点的平面位置）
        /// </summary>
        public static XYZ XYZPoint(this Level level)
        {
            // Elevation is in Revit's internal units, so the point's Z uses the same units.
            return new XYZ(0, 0, level.Elevation);
        }

        /// <summary>
        /// 边的端点：0为起点，1为终点
        /// </summary>
        public static XYZ GetEndPoint(this Edge edge, int index)
        {
            // Only 0 and 1 are meaningful indices, as they select the start and the end of the
            // curve.
            return edge.AsCurve().GetEndPoint(index);
        }
    }
}
