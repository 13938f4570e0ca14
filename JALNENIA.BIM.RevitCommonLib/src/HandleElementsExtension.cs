/*
 * Helpers for commands that show, unlock and isolate elements. They cover collectors over every
 * element, unhiding and deleting, borrowing in workshared files, visibility tests, and the
 * ExecuteTransaction wrapper. Methods that change the model open their own transaction through
 * ExecuteTransaction, so they must be called when no transaction is already open on the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 显示全部、解锁全部、三维隔离等命令用到的图元扩展方法
    /// </summary>
    public static class HandleElementsExtension
    {
        /// <summary>
        /// 文档中的全部图元（实例与类型）
        /// </summary>
        public static FilteredElementCollector OwnershipFilter(this Document doc)
        {
            return new FilteredElementCollector(doc).OwnershipFilter();
        }

        public static FilteredElementCollector OwnershipFilter(this FilteredElementCollector collector)
        {
            // Or-ing the element-type filter with its inverse passes every element, instance or
            // type. It also gives the collector the filter Revit needs before it can be iterated.
            return collector.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(false), new ElementIsElementTypeFilter(true)));
        }

        public static void ForEach(this FilteredElementCollector collector, Action<ElementId> action)
        {
            foreach (var id in collector.ToElementIds())
            {
                action(id);
            }
        }

        /// <summary>
        /// 在其中每个非样板视图里取消隐藏被隐藏的图元，返回全部图元
        /// </summary>
        public static IList<Element> UnHideInView(this FilteredElementCollector collector)
        {
            var eles = collector.ToElements();
            // Only views inside the collected set are processed. For example, a whole-document
            // collector unhides every hidden element in each non-template view.
            var views = eles.OfType<View>().Where(v => !v.IsTemplate).ToList();
            // With no views, no transaction is opened.
            if (views.Count == 0) return eles;

            views[0].Document.ExecuteTransaction(() =>
            {
                foreach (var view in views)
                {
                    var ids = eles.Where(e => e.CanBeHidden(view) && e.IsHidden(view)).Select(e => e.Id).ToList();
                    // Views with nothing hidden are skipped, so UnhideElements never gets an empty
                    // list.
                    if (ids.Count > 0) view.UnhideElements(ids);
                }
            });
            return eles;
        }

        /// <summary>
        /// 视图中用来遮挡图元的辅助图元（遮罩区域）
        /// </summary>
        public static IEnumerable<ElementId> DeleteHideElements(this FilteredElementCollector viewCollector)
        {
            // Only masking filled regions are returned; ordinary filled regions are left out.
            return viewCollector.OfClass(typeof(FilledRegion)).Cast<FilledRegion>().Where(r => r.IsMasking).Select(r => r.Id).ToList();
        }

        public static void DeleteElements(this IEnumerable<ElementId> ids, Document doc)
        {
            // The ids are listed before the transaction starts, so a lazy sequence is not
            // evaluated during the delete.
            var list = ids.ToList();
            doc.ExecuteTransaction(() => doc.Delete(list));
        }

        /// <summary>
        /// 协同文件中借用全部图元
        /// </summary>
        public static void UnlockAllDocument(this Document doc)
        {
            if (doc.IsWorkshared)
            {
                // Every element is requested in one call; non-workshared files are left alone.
                WorksharingUtils.CheckoutElements(doc, doc.OwnershipFilter().ToElementIds());
            }
        }

        /// <summary>
        /// 解除图元的锁定(Pinned)，协同文件中并借用它
        /// </summary>
        public static void UnlockTakeOwner(this Document doc, ElementId id)
        {
            var ele = doc.GetElement(id);
            // Unpinning changes the model, so it runs in a transaction. Elements that are already
            // unpinned skip the transaction.
            if (ele.Pinned)
            {
                doc.ExecuteTransaction(() => ele.Pinned = false);
            }
            if (doc.IsWorkshared)
            {
                WorksharingUtils.CheckoutElements(doc, new List<ElementId> { id });
            }
        }

        public static T ViewByName<T>(this Document doc, string name) where T : View
        {
            // Templates are skipped. With duplicate names the first one collected wins, and null
            // comes back when none match.
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(v => !v.IsTemplate && v.Name == name);
        }

        public static bool CanBeHide(this Element ele, View view)
        {
            return ele.CanBeHidden(view);
        }

        /// <summary>
        /// 在视图中可见（未隐藏、未被临时隔离排除），因而可选
        /// </summary>
        public static bool IsViewSelectable(this Element ele, View view)
        {
            // All four tests must pass: the element can be hidden, appears in the view's own
            // collector, is not hidden, and is not excluded by temporary hide/isolate.
            return ele.CanBeHidden(view)
                && new FilteredElementCollector(ele.Document, view.Id).WhereElementIsNotElementType().ToElementIds().Contains(ele.Id)
                && !ele.IsHidden(view)
                && view.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, ele.Id);
        }

        public static BoundingBoxXYZ GetBoundingBox(this Element ele)
        {
            // A null view asks for the model bounding box, which is null for elements without
            // geometry.
            return ele.get_BoundingBox(null);
        }

        /// <summary>
        /// 在一个事务中执行，出错则回滚
        /// </summary>
        public static void ExecuteTransaction(this Document doc, Action action)
        {
            // Commit runs only after action returns. If action throws, leaving the using block
            // disposes the still-open transaction.
            using (var trans = new Transaction(doc, "JALNENIA"))
            {
                trans.Start();
                action();
                trans.Commit();
            }
        }

        /// <summary>
        /// 命令结束后切换到该视图
        /// </summary>
        public static void SwitchToView(this Document doc, View view)
        {
            new UIDocument(doc).RequestViewChange(view);
        }

        public static string GetAttr(this XElement node, string name)
        {
            // The explicit string cast gives null for a missing attribute instead of throwing.
            return (string)node.Attribute(name);
        }
    }
}
