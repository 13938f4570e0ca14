/*
 * Geometry types for the curtain wall preview: a grid line direction enum, a homogeneous vector
 * and the preview size and wall direction. Matrix4 maps points from the preview plane to model
 * coordinates. Transfer builds the matrix from a VectorGrid, and XYZConvert applies it. Until
 * Transfer runs, the matrix is identity.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 网格线的方向
    /// </summary>
    public enum GridLineType
    {
        None,
        U,
        V
    }

    /// <summary>
    /// 齐次坐标向量(W 为 1)
    /// </summary>
    public class Vector4
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }

        public Vector4(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
            W = 1;
        }
    }

    /// <summary>
    /// 幕墙在预览中的尺寸(毫米)和墙在平面上的方向
    /// </summary>
    public class VectorGrid
    {
        public double Length { get; private set; }
        public double Width { get; private set; }
        public double DirectionX { get; private set; }
        public double DirectionY { get; private set; }

        public VectorGrid(double length, double width, double directionX, double directionY)
        {
            Length = length;
            Width = width;
            DirectionX = directionX;
            DirectionY = directionY;
        }
    }

    /// <summary>
    /// 4×4 矩阵: 把幕墙预览平面上的点(毫米, X 沿墙, Y 向上)换成模型坐标(英尺)
    /// </summary>
    public class Matrix4
    {
        private readonly double[,] m_matrix = new double[4, 4];

        /// <summary>
        /// 单位矩阵
        /// </summary>
        public Matrix4()
        {
            // Starting as identity means XYZConvert returns points unchanged until Transfer is
            // called.
            for (int i = 0; i < 4; i++)
            {
                m_matrix[i, i] = 1;
            }
        }

        /// <summary>
        /// 由幕墙方向建立预览到模型的变换; sign 为 -1 时沿墙方向反向
        /// </summary>
        public void Transfer(VectorGrid grid, int sign)
        {
            // Only the plan components count; a zero direction falls back to the model X axis.
            double length = Math.Sqrt(grid.DirectionX * grid.DirectionX + grid.DirectionY * grid.DirectionY);
            // Example: direction (3,4) with sign 1 gives dx 0.6 and dy 0.8; sign −1 gives −0.6 and
            // −0.8.
            double dx = length == 0 ? 1 : sign * grid.DirectionX / length;
            double dy = length == 0 ? 0 : sign * grid.DirectionY / length;
            // Every matrix entry is multiplied by this scale, so preview lengths are divided by
            // PublicUtility.Feet2Millimeters.
            double scale = 1 / PublicUtility.Feet2Millimeters;
            // 第一列: 预览 X → 沿墙方向; 第二列: 预览 Y → 模型 Z; 第三列: 墙的法向
            double[,] m = {
                { dx * scale, 0, -dy * scale, 0 },
                { dy * scale, 0, dx * scale, 0 },
                { 0, scale, 0, 0 },
                { 0, 0, 0, 1 } };
            // Array.Copy walks both 4×4 arrays in row-major order, so copying 16 elements replaces
            // the whole matrix. Example: with dx 0.6 and dy 0.8, preview point (1000, 0, 0) maps
            // to (600·scale, 800·scale, 0), and preview Y = 500 maps to model Z = 500·scale.
            Array.Copy(m, m_matrix, 16);
        }

        /// <summary>
        /// 第二、三行(墙面内的竖向与法向分量)
        /// </summary>
        public XYZ Row1Value { get { return new XYZ(m_matrix[1, 0], m_matrix[1, 1], m_matrix[1, 2]); } }
        /// <summary>
        /// Row index 2 holds the model Z components; only its middle entry, the scale, is non-zero
        /// after Transfer.
        /// </summary>
        public XYZ Row2Value { get { return new XYZ(m_matrix[2, 0], m_matrix[2, 1], m_matrix[2, 2]); } }

        /// <summary>
        /// 变换一个点
        /// </summary>
        public XYZ XYZConvert(XYZ point)
        {
            // The point is extended with w = 1 so the fourth column can apply a translation.
            double[] v = { point.X, point.Y, point.Z, 1 };
            double[] r = new double[4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i] += m_matrix[i, j] * v[j];
                }
            }
            // Dividing by r[3] is a no-op for matrices built here, because their last row keeps w
            // at 1.
            return new XYZ(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }
    }
}
