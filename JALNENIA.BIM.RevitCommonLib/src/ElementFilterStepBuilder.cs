/*
 * Builds an element query in steps: a class filter fixed at creation, then any number of in-memory
 * predicates added by chained calls, then one run against a document that returns a collector
 * holding only the matching Ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 分步构建的图元筛选：先按类（含子类），再按选择条件，最后在文档上执行。
    /// </summary>
    public class ElementFilterStepBuilder
    {
        private readonly Type type;
        /// <summary>
        /// The builder is mutable: BySelFilter adds to this list and returns the same instance, so
        /// every predicate added before Excute applies.
        /// </summary>
        private readonly List<Func<Element, bool>> selFilters = new List<Func<Element, bool>>();

        private ElementFilterStepBuilder(Type type)
        {
            this.type = type;
        }

        /// <summary>按类开始筛选</summary>
        public static ElementFilterStepBuilder ByType2(Type type)
        {
            return new ElementFilterStepBuilder(type);
        }

        /// <summary>加一个选择条件，图元须满足全部条件</summary>
        public ElementFilterStepBuilder BySelFilter(Func<Element, bool> selFilter)
        {
            selFilters.Add(selFilter);
            return this;
        }

        /// <summary>在文档上执行筛选，返回只含满足条件的图元的收集器</summary>
        public FilteredElementCollector Excute(Document doc)
        {
            // With no predicates, All returns true and every element of the class passes.
            var ids = new FilteredElementCollector(doc).OfClass(type)
                .Where(e => selFilters.All(f => f(e))).Select(e => e.Id).ToList();
            // 收集器不接受空的Id集合：没有图元满足时，返回一个排除该类的空收集器
            return ids.Count > 0
                ? new FilteredElementCollector(doc, ids).OfClass(type)
                : new FilteredElementCollector(doc).OfClass(type).WherePasses(new ElementClassFilter(type, true));
        }
    }
}
