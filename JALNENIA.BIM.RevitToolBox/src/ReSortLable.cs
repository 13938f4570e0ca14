using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 轴网重排编号：编号规则（整数号、字母号跳过I、O）与多段轴网的查找
    /// </summary>
    public partial class ReSortLable
    {
        /// <summary>
        /// 是否为整数编号（附加轴线的编号带小数）
        /// </summary>
        private static bool IsInEvenNo(double no)
        {
            // Example: 2.0 is whole and 2.5 is not; differences below PRECISION count as whole.
            return Math.Abs(no - Math.Round(no)) < PRECISION;
        }

        /// <summary>
        /// 字母编号：I、O不用作轴号（易与1、0混淆），遇到时顺延到下一个字母
        /// </summary>
        public static string text1212(char character)
        {
            char upper = char.ToUpper(character);
            // The test ignores case and moves the character itself on, so 'I' gives 'J' and 'o'
            // gives 'p'.
            if (upper == 'I' || upper == 'O')
            {
                character = (char)(character + 1);
            }
            return character.ToString();
        }

        /// <summary>
        /// 下一个编号：数字加一，字母取下一个字母（跳过I、O），其他编号的末字符加一
        /// </summary>
        public static string NextLable(string lable)
        {
            int no;
            // Example: "9" gives "10"; any label that parses as an integer, negative ones
            // included, is counted up.
            if (int.TryParse(lable, out no))
            {
                return (no + 1).ToString();
            }
            char last = lable[lable.Length - 1];
            return lable.Substring(0, lable.Length - 1) + text1212((char)(last + 1));
        }

        /// <summary>
        /// 与grid同属一个多段轴网的其他直线段（在各组中查找）
        /// </summary>
        private List<AxisEquation> multiLineGrid(Grid grid, List<List<AxisEquation>> axiss)
        {
            // Takes the first multi-segment grid in doc whose segment ids include this grid.
            MultiSegmentGrid multi = new FilteredElementCollector(doc).OfClass(typeof(MultiSegmentGrid)).Cast<MultiSegmentGrid>()
                .FirstOrDefault(m => m.GetGridIds().Contains(grid.Id));
            if (multi == null)
            {
                return new List<AxisEquation>();
            }
            ICollection<ElementId> ids = multi.GetGridIds();
            // All groups are flattened before filtering, so matching segments are found in
            // whatever group they sit; the grid itself is left out.
            return axiss.SelectMany(t => t).Where(ax => ax.grid.Id != grid.Id && ids.Contains(ax.grid.Id)).ToList();
        }

        /// <summary>
        /// 与grid同属一个多段轴网的其他圆弧段
        /// </summary>
        private List<AxisEquation> multiArcGrid(Grid grid, List<List<AxisEquation>> axiss)
        {
            // Arc segments are looked up the same way as straight ones.
            return multiLineGrid(grid, axiss);
        }

        /// <summary>
        /// 重命名轴网时的警告（如重名提示）不打断操作：删除警告后继续
        /// </summary>
        private static void Application_FailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            FailuresAccessor accessor = e.GetFailuresAccessor();
            foreach (FailureMessageAccessor message in accessor.GetFailureMessages())
            {
                // Only warnings are deleted; failures of other severities stay in the accessor.
                if (message.GetSeverity() == FailureSeverity.Warning)
                {
                    accessor.DeleteWarning(message);
                }
            }
            e.SetProcessingResult(FailureProcessingResult.Continue);
        }

        /// <summary>
        /// 局部重排：各组按给定顺序从lable起依次编号；startSelectAxis为第一条重排的轴网
        /// </summary>
        public static List<List<AxisEquation>> SortPartAxis(List<List<AxisEquation>> lines, List<List<AxisEquation>> arcs, out AxisEquation startSelectAxis, Document doc, string lable)
        {
            List<List<AxisEquation>> result = lines.Concat(arcs).ToList();
            // The first axis of the first non-empty group, or null when every group is empty.
            startSelectAxis = result.SelectMany(t => t).FirstOrDefault();
            foreach (List<AxisEquation> group in result)
            {
                // Each group restarts at lable, so with lable "H" a group of three becomes H, J,
                // K.
                string next = lable;
                foreach (AxisEquation axis in group)
                {
                    axis.lable = next;
                    next = NextLable(next);
                }
            }
            return result;
        }
    }
}
