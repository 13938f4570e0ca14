/*
 * Helpers for the filter and explorer forms: collecting elements of a class, of a view or passing
 * a selection rule, plus a per-group cursor that cycles through a grouping's elements across calls
 * and a reflection switch for control double buffering.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using JALNENIA.BIM.RevitCommonLib.Getter;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 过滤、搜索和构件管理器窗体用到的扩展方法。
    /// </summary>
    public static class ExplorerExtension
    {
        /// <summary>
        /// 打开或关闭控件的双缓冲，减少重绘闪烁。
        /// </summary>
        public static void DoubleBuffered(this Control control, bool enable)
        {
            // DoubleBuffered is protected on Control, so it is set through reflection on the base
            // type.
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, enable, null);
        }

        /// <summary>
        /// 文档中与给定图元同一类的所有图元（不含类型）。
        /// </summary>
        public static IEnumerable<Element> AllClassElements(this Document doc, Element ele)
        {
            // Uses the element's runtime class, so a wall yields all walls; type elements are
            // excluded.
            return new FilteredElementCollector(doc).OfClass(ele.GetType()).WhereElementIsNotElementType();
        }

        /// <summary>
        /// 参数集转为列表。
        /// </summary>
        public static IList<T> AsIList<T>(this ParameterSet set)
        {
            return set.Cast<T>().ToList();
        }

        /// <summary>
        /// Counters are keyed by the grouping object's identity and live only while that object is
        /// referenced; grouping again creates new objects whose counters start at zero.
        /// </summary>
        private static readonly ConditionalWeakTable<IGrouping<string, Element>, StrongBox<int>> s_steps =
            new ConditionalWeakTable<IGrouping<string, Element>, StrongBox<int>>();

        /// <summary>
        /// 依次取组内的下一个图元，取完后从头开始。
        /// </summary>
        public static object StepNext(this IGrouping<string, Element> group)
        {
            List<Element> eles = group.ToList();
            if (eles.Count == 0)
            {
                return null;
            }
            StrongBox<int> step = s_steps.GetOrCreateValue(group);
            // Post-increment then modulo: with three elements the calls return indexes 0, 1, 2, 0;
            // the modulo keeps the index valid if the group shrinks.
            return eles[step.Value++ % eles.Count];
        }

        /// <summary>
        /// 视图中可见（未隐藏）的图元。
        /// </summary>
        public static ICollection<ElementId> GetVisibleEleIds(this View view)
        {
            return new FilteredElementCollector(view.Document, view.Id).WhereElementIsNotElementType()
                .Where(ele => !ele.IsHidden(view)).Select(ele => ele.Id).ToList();
        }

        public static IList<ElementId> ToIList(this IEnumerable<ElementId> ids)
        {
            return ids.ToList();
        }

        /// <summary>
        /// 文档中通过规则的图元（不含类型）。
        /// </summary>
        public static IEnumerable<Element> SelectFromDoc(this LzSelectionPass pass, Document doc)
        {
            // ToList runs the rule over every non-type element of the document at once.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().Where(pass.AllowElement).ToList();
        }
    }
}
