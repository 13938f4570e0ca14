/*
 * Extension helpers for curtain wall work: thin wrappers over Revit curve and vector queries, and
 * a binary search over sorted doubles. There are also mullion creation on a curtain grid's nearest
 * grid line, WinForms focus helpers and a display-unit symbol lookup. WallLine only holds the
 * curve it is given. The methods do not depend on each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙设计用的扩展方法
    /// </summary>
    public static class CurtainExtensions
    {
        /// <summary>
        /// 曲线端点的参数
        /// </summary>
        public static double GetEndPointParameter(this Curve curve, int index)
        {
            // Index 0 is the start and 1 the end; the raw, non-normalized parameter is returned.
            return curve.GetEndParameter(index);
        }

        /// <summary>
        /// 曲线的长度
        /// </summary>
        public static double GetExactLength(this Curve curve)
        {
            return curve.Length;
        }

        /// <summary>
        /// 不单位化的向量(原样)
        /// </summary>
        public static XYZ TransformWithOutNormalize(this XYZ vector)
        {
            // Returns a new XYZ with the same components, with no normalization.
            return new XYZ(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// 两数在容差内相等
        /// </summary>
        public static bool IsNearlyEqual(this double value, double other, double tolerance = 1e-6)
        {
            // The comparison is inclusive, so a difference exactly equal to the tolerance counts
            // as equal.
            return Math.Abs(value - other) <= tolerance;
        }

        /// <summary>
        /// 有序列表中第一个不小于 value 的下标(都小于时为 Count)
        /// </summary>
        public static int Lower_Bound(this List<double> sorted, double value)
        {
            // high starts at Count, so the result is Count when every element is smaller than
            // value. Example: for [1,3,5] and value 3, mid 1 gives high 1, then mid 0 gives low 1,
            // and the result is 1. The list must be in ascending order.
            int low = 0, high = sorted.Count;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (sorted[mid] < value) low = mid + 1; else high = mid;
            }
            return low;
        }

        /// <summary>
        /// 墙的定位线
        /// </summary>
        public static WallLine GetWallLocationLine(this Wall wall)
        {
            return new WallLine(WallFormUtilities.GetWallCurve(wall));
        }

        /// <summary>
        /// 沿曲线在幕墙最近的网格线上创建竖梃(类型为空时取第一个竖梃类型)
        /// </summary>
        public static List<Mullion> NewMullions(this Autodesk.Revit.Creation.Document creation, Curve[] curves, double offset, Wall wall, MullionType mullionType)
        {
            Document doc = wall.Document;
            // A null type falls back to the first MullionType in the document; that can still be
            // null.
            mullionType = mullionType ?? new FilteredElementCollector(doc).OfClass(typeof(MullionType)).Cast<MullionType>().FirstOrDefault();
            var grid = wall.CurtainGrid;
            // U and V lines are searched together. A wall with no curtain grid has a null
            // CurtainGrid and throws here.
            var lines = grid.GetUGridLineIds().Concat(grid.GetVGridLineIds()).Select(id => doc.GetElement(id) as CurtainGridLine).ToList();
            var result = new List<Mullion>();
            foreach (var curve in curves)
            {
                // Normalized parameter 0.5 is the middle of the curve's parameter range.
                XYZ mid = curve.Evaluate(0.5, true);
                // The grid line whose full curve passes closest to the curve's midpoint is chosen;
                // on a tie, the earlier line in the list wins.
                var line = lines.OrderBy(l => l.FullCurve.Distance(mid)).FirstOrDefault();
                // The check runs per curve, so an empty curves array returns an empty list without
                // throwing.
                if (line == null || mullionType == null)
                {
                    throw new InvalidOperationException("幕墙上没有网格线或竖梃类型");
                }
                result.AddRange(line.AddMullions(curve, mullionType, true).Cast<Mullion>());
            }
            return result;
        }

        /// <summary>
        /// 对象是控件时执行操作
        /// </summary>
        public static void DoIfNotNull(this object value, Action<Control> action)
        {
            // The action runs only for Control instances; null and other types are ignored.
            if (value is Control control)
            {
                action(control);
            }
        }

        /// <summary>
        /// 让控件获得焦点并选中其文字
        /// </summary>
        public static void SetIsFocus(this Control control)
        {
            // Only a TextBox also gets its text selected.
            control.Focus();
            (control as TextBox)?.SelectAll();
        }

        /// <summary>
        /// 文档显示单位的符号
        /// </summary>
        public static string GetUnitSymbol(this Document doc, UnitType unitType)
        {
            // Display units not listed below map to an empty symbol.
            switch (doc.GetUnits().GetFormatOptions(unitType).DisplayUnits)
            {
                case DisplayUnitType.DUT_MILLIMETERS: return "mm";
                case DisplayUnitType.DUT_CENTIMETERS: return "cm";
                case DisplayUnitType.DUT_METERS: return "m";
                case DisplayUnitType.DUT_DECIMAL_FEET: return "ft";
                default: return "";
            }
        }
    }

    /// <summary>
    /// 墙的定位线
    /// </summary>
    public class WallLine
    {
        private readonly Curve m_curve;

        public WallLine(Curve curve)
        {
            m_curve = curve;
        }

        public Curve GetCurve()
        {
            return m_curve;
        }
    }
}
