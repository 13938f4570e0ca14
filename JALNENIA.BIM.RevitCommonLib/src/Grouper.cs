/*
 * Groups Revit elements on several levels. Create stores the elements and an ordered list of key
 * rules, a subclass supplies the first level, and GetGroupElements can build that level from the
 * stored elements. Enumerating the grouper wraps each first-level group as a Group carrying every
 * rule. Each Group splits its elements by the first rule it holds and passes the rest down, so the
 * tree ends when no rules remain. Subgroups are rebuilt on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元多级分组：第一级由子类的GetElementsToLookup决定，其下按Create给出的规则依次再分组。
    /// 遍历分组器得到第一级的各组。
    /// </summary>
    public abstract class Grouper : IEnumerable<Grouper.Group>
    {
        /// <summary>
        /// The empty defaults let the grouper enumerate to nothing before Create is called.
        /// </summary>
        private IEnumerable<Element> m_elements = new Element[0];
        private Func<Element, string>[] m_groupRules = new Func<Element, string>[0];

        /// <summary>
        /// 第一级分组。
        /// </summary>
        protected abstract IEnumerable<IGrouping<string, Element>> GetElementsToLookup();

        /// <summary>
        /// 设置要分组的图元和第一级以下的分组规则。
        /// </summary>
        public void Create(IEnumerable<Element> elements, params Func<Element, string>[] groupRules)
        {
            // The elements are kept as given, so a lazy query is evaluated again each time the
            // first level is built.
            m_elements = elements;
            m_groupRules = groupRules;
        }

        /// <summary>
        /// 按key分组，组按order排序。
        /// </summary>
        protected IEnumerable<IGrouping<string, Element>> GetGroupElements(Func<Element, string> key, Func<IGrouping<string, Element>, string> order)
        {
            // Groups the elements by key, then sorts the groups. For example, with a level-name
            // key and g => g.Key as the order, groups come out alphabetically.
            return m_elements.GroupBy(key).OrderBy(order);
        }

        public IEnumerator<Group> GetEnumerator()
        {
            // Every rule, including the first, goes to each first-level group, so its SubGroups
            // split by groupRules[0].
            return GetElementsToLookup().Select(g => new Group(g.Key, g, m_groupRules)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 一个分组：组名、组内图元，以及按剩余规则分出的下一级分组。
        /// </summary>
        public class Group : IGrouping<string, Element>, IEnumerable<IGrouping<string, Element>>
        {
            private readonly List<Element> m_elements;
            private readonly Func<Element, string>[] m_groupRules;

            public Group(string name, IEnumerable<Element> elements, Func<Element, string>[] groupRules)
            {
                Name = name;
                // Copying to a list fixes the group's members even if the source query would later
                // yield something different.
                m_elements = elements.ToList();
                m_groupRules = groupRules;
            }

            /// <summary>
            /// 组名。
            /// </summary>
            public string Name { get; private set; }

            public string Key
            {
                get { return Name; }
            }

            /// <summary>
            /// 没有剩余规则时为最后一级。
            /// </summary>
            public bool IsLast
            {
                get { return m_groupRules.Length == 0; }
            }

            /// <summary>
            /// 按下一条规则分出的下一级分组，按组名排序。
            /// </summary>
            public IEnumerable<Group> SubGroups
            {
                get
                {
                    if (IsLast)
                    {
                        return new Group[0];
                    }
                    Func<Element, string>[] rest = m_groupRules.Skip(1).ToArray();
                    // Example with rules [category, type]: a first-level group splits by category
                    // into groups holding [type], and each of those splits by type into last-level
                    // groups with no rules left.
                    return m_elements.GroupBy(m_groupRules[0]).OrderBy(g => g.Key).Select(g => new Group(g.Key, g, rest));
                }
            }

            public IEnumerator<Element> GetEnumerator()
            {
                return m_elements.GetEnumerator();
            }

            /// <summary>
            /// Through this interface the group enumerates its subgroups, while the
            /// IEnumerable&lt;Element&gt; view enumerates its elements; which one runs depends on
            /// the static type used.
            /// </summary>
            IEnumerator<IGrouping<string, Element>> IEnumerable<IGrouping<string, Element>>.GetEnumerator()
            {
                return SubGroups.Cast<IGrouping<string, Element>>().GetEnumerator();
            }

            /// <summary>
            /// The non-generic view enumerates elements, not subgroups.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
