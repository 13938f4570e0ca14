/*
 * Part of the model explorer form. It gathers the ids of elements in the current view that sit on
 * a level, builds a tree of nested groups that ends in one leaf per element, and wraps view edits
 * in a named transaction. BuildSet and InTransaction use the form's _doc and _view fields.
 * FillTreeDatas recurses through Grouper.Group groups until it reaches the one marked last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib.Getter;

namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class ModelExplorerForm
    {
        /// <summary>
        /// 视图内有类别、有标高的图元，加上规则选中的有标高的图元，以及它们的类型。
        /// </summary>
        private HashSet<ElementId> BuildSet(LzDelegatePass pass)
        {
            HashSet<ElementId> set = new HashSet<ElementId>();
            foreach (Element ele in new FilteredElementCollector(_doc, _view.Id).WhereElementIsNotElementType())
            {
                // An element is kept when it has a category or the pass rule allows it, and in
                // both cases only if its LevelId resolves to a Level; elements without a level are
                // skipped.
                if ((ele.Category != null || pass.AllowElement(ele)) && _doc.GetElement(ele.LevelId) is Level)
                {
                    set.Add(ele.Id);
                    // Type ids are added as well, so the set covers instances and their types; the
                    // HashSet keeps a type shared by many instances as a single entry.
                    if (ele.GetTypeId() != ElementId.InvalidElementId)
                    {
                        set.Add(ele.GetTypeId());
                    }
                }
            }
            return set;
        }

        /// <summary>
        /// 在节点下逐组加子节点（名称即组名，Tag为组）并填入下一级；最后一级的组按图元各加一个叶节点
        /// （名称为图元Id，Tag为图元）。
        /// </summary>
        private TreeNode FillTreeDatas(TreeNode node, IEnumerable<IGrouping<string, Element>> groups, bool isLeaf = false)
        {
            Grouper.Group parent = groups as Grouper.Group;
            // A group flagged IsLast is regrouped by element id, so each element becomes a
            // one-item group, and the recursion sets isLeaf to build the leaves.
            if (parent != null && parent.IsLast)
            {
                return FillTreeDatas(node, ((IEnumerable<Element>)parent).GroupBy(ele => ele.Id.ToString()), true);
            }
            foreach (IGrouping<string, Element> group in groups)
            {
                if (isLeaf)
                {
                    Element ele = group.First();
                    // The node key is the element id text; the label falls back to that id when
                    // the element name is empty.
                    TreeNode leaf = node.Nodes.Add(group.Key, ele.Name.Length > 0 ? ele.Name : group.Key);
                    leaf.Tag = ele;
                    leaf.ImageIndex = leaf.SelectedImageIndex = 3;
                }
                else
                {
                    TreeNode sub = node.Nodes.Add(group.Key, group.Key);
                    sub.Tag = group;
                    sub.ImageIndex = sub.SelectedImageIndex = 4;
                    Grouper.Group subGroups = group as Grouper.Group;
                    if (subGroups != null)
                    {
                        // Only nested Grouper.Group children recurse; any other grouping stays a
                        // single node with no children.
                        FillTreeDatas(sub, subGroups);
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// 在事务中执行对视图的修改。
        /// </summary>
        private void InTransaction(string name, Action<UIApplication> action, UIApplication uiapp)
        {
            using (Transaction trans = new Transaction(_doc, name))
            {
                trans.Start();
                // If the action throws, Commit is skipped and disposing the unfinished transaction
                // rolls back its changes.
                action(uiapp);
                trans.Commit();
            }
        }
    }
}
