using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道几何工具
    /// </summary>
    public static class GeometryHelper
    {
        /// <summary>
        /// 曲线在水平面内偏移 width（正值向右，负值向左）
        /// </summary>
        public static Curve GetCurveWithWidth(Curve curve, double width)
        {
            return curve.CreateOffset(width, XYZ.BasisZ);
        }

        /// <summary>
        /// 从 point 沿水平角 angle 方向长 width、标高为 point 加 z 的直线
        /// </summary>
        public static Curve GetMatchedLineWithZ(XYZ point, double width, double z, double angle)
        {
            XYZ start = new XYZ(point.X, point.Y, point.Z + z);
            return Line.CreateBound(start, start + new XYZ(Math.Cos(angle), Math.Sin(angle), 0) * width);
        }

        /// <summary>
        /// 从 first 起沿 next 遍历段落，回到起点或遇到空时停止
        /// </summary>
        public static IEnumerable<Segment> IterateSegment(Segment first)
        {
            for (Segment seg = first; seg != null; seg = seg.next)
            {
                yield return seg;
                if (seg.next == first)
                {
                    yield break;
                }
            }
        }
    }
}
