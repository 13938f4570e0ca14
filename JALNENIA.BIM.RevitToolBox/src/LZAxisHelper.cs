/*
 * Collects every Grid in the document and sorts it into groups by plan geometry. Arc grids are
 * grouped by a shared centre. Straight grids whose infinite line passes through such a centre form
 * a radial group, placed right after that centre's arc group only when there are any. The
 * remaining straight grids are grouped by parallel direction. All comparisons use only X and Y,
 * with a tolerance of 1E-05.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 收集文档中的轴网并分组：
    /// lines —— 直线轴网，按方向分组（互相平行的为一组）；
    /// arcLines —— 圆弧轴网，按圆心分组（同心的为一组），过该圆心的直线轴网（径向轴网）另成一组，紧随其后
    /// </summary>
    public class LZAxisHelper
    {
        /// <summary>
        /// 判断平行、同心、过圆心所用的精度（英尺）
        /// </summary>
        private const double PRECISION = 1E-05;

        /// <summary>
        /// Each inner list holds mutually parallel straight grids. Membership is tested against the
        /// first grid of the list.
        /// </summary>
        public List<List<AxisEquation>> lines = new List<List<AxisEquation>>();

        /// <summary>
        /// Holds arc groups, each optionally followed by its radial group. Because a centre may
        /// have no radial group, arc and radial groups do not strictly alternate.
        /// </summary>
        public List<List<AxisEquation>> arcLines = new List<List<AxisEquation>>();

        public LZAxisHelper(Document doc)
        {
            List<Grid> grids = new FilteredElementCollector(doc).OfClass(typeof(Grid)).Cast<Grid>().ToList();
            List<Grid> lineGrids = grids.Where(g => g.Curve is Line).ToList();
            List<Grid> arcGrids = grids.Where(g => g.Curve is Arc).ToList();
            // 同心的圆弧轴网
            List<XYZ> centers = new List<XYZ>();
            foreach (Grid arc in arcGrids)
            {
                XYZ center = ((Arc)arc.Curve).Center;
                // A centre is kept only if no earlier centre lies within tolerance. Later arcs
                // then match to the first centre recorded.
                if (!centers.Any(c => SamePlanPoint(c, center)))
                {
                    centers.Add(center);
                }
            }
            foreach (XYZ center in centers)
            {
                arcLines.Add(arcGrids.Where(g => SamePlanPoint(((Arc)g.Curve).Center, center))
                    .Select(g => new AxisEquation(g, center)).ToList());
                // 径向轴网：所在直线过圆心
                List<Grid> radial = lineGrids.Where(g => PassesThrough((Line)g.Curve, center)).ToList();
                if (radial.Count > 0)
                {
                    arcLines.Add(radial.Select(g => new AxisEquation(g, center)).ToList());
                    // Radial lines are removed once assigned. A line through two centres therefore
                    // joins only the first centre's group and never appears in lines.
                    lineGrids = lineGrids.Except(radial).ToList();
                }
            }
            // 其余直线轴网按方向分组
            foreach (Grid grid in lineGrids)
            {
                XYZ direction = ((Line)grid.Curve).Direction;
                // Opposite directions count as parallel, because the cross product is zero. For
                // example, (1,0) and (-1,0) give 1·0 − 0·(−1) = 0, so both go in the same group.
                List<AxisEquation> group = lines.FirstOrDefault(t => Parallel(((Line)t[0].grid.Curve).Direction, direction));
                if (group == null)
                {
                    group = new List<AxisEquation>();
                    lines.Add(group);
                }
                group.Add(new AxisEquation(grid));
            }
        }

        private static bool SamePlanPoint(XYZ a, XYZ b)
        {
            return Math.Abs(a.X - b.X) < PRECISION && Math.Abs(a.Y - b.Y) < PRECISION;
        }

        private static bool Parallel(XYZ a, XYZ b)
        {
            // This is the plan cross product, which equals the sine of the angle between unit
            // directions.
            return Math.Abs(a.X * b.Y - a.Y * b.X) < PRECISION;
        }

        private static bool PassesThrough(Line line, XYZ point)
        {
            XYZ start = line.GetEndPoint(0);
            XYZ direction = line.Direction;
            // This is the plan distance from the point to the infinite line through start, since
            // Direction is a unit vector. For example, start (0,0), direction (1,0) and point
            // (5,2) give |5·0 − 2·1| = 2, so the line does not pass through.
            return Math.Abs((point.X - start.X) * direction.Y - (point.Y - start.Y) * direction.X) < PRECISION;
        }
    }
}
