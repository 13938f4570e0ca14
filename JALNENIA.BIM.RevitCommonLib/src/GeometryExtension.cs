/*
 * Small XYZ and Line helpers: equality within tolerance, a parallel test and an endpoint read.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 几何扩展方法
    /// </summary>
    public static class GeometryExtension
    {
        /// <summary>
        /// 两点在容差内相等
        /// </summary>
        public static bool FuzzyEquals(this XYZ p1, XYZ p2)
        {
            return p1.IsAlmostEqualTo(p2);
        }

        /// <summary>
        /// 两向量平行（同向或反向）
        /// </summary>
        public static bool IsOnParallel(this XYZ v1, XYZ v2)
        {
            // Normalizing first makes the cross product's length the sine of the angle, so the
            // 1e-9 limit does not depend on vector size. For example, (2,0,0) and (-5,0,0) give
            // length 0 and count as parallel.
            return v1.Normalize().CrossProduct(v2.Normalize()).GetLength() < 1e-9;
        }

        /// <summary>
        /// 取有界线的端点；无界线返回 false
        /// </summary>
        public static bool TryGetEndPoint(this Line line, int index, out XYZ point)
        {
            point = line.IsBound ? line.GetEndPoint(index) : null;
            return point != null;
        }
    }
}
