/*
 * Computes the plan bounding box of a set of curves from their tessellated points. It returns the
 * box's min-to-max diagonal as a bound line at the lowest Z.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 曲线集合的外接矩形
    /// </summary>
    public static class CurveCollect
    {
        /// <summary>
        /// 曲线外接矩形（平面）的对角线：从最小角点到最大角点，标高取最低点
        /// </summary>
        public static CurveStruct GetRecanglatePoint3(List<Curve> curves)
        {
            List<XYZ> points = curves.SelectMany(c => c.Tessellate()).ToList();
            // Min throws on an empty list, and CreateBound throws when min and max coincide within
            // Revit's short-curve tolerance.
            double z = points.Min(p => p.Z);
            XYZ min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), z);
            XYZ max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), z);
            return new CurveStruct(Line.CreateBound(min, max));
        }
    }
}
