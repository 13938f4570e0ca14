/*
 * Narrows the ids handed over by HandleAllCommand to elements whose category is listed in the
 * current selection set of the SELECTION_SETS XML file. It then passes them, with that set's node,
 * to the subclass overload of HandleElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 处理当前选择集的图元：选择集文件(SELECTION_SETS)中selSetMap的current属性指定当前的dicipline节点，
    /// 其cn子节点列出所含的类别(BuiltInCategory)
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public abstract class HandleCurrentCommandBase : HandleAllCommand
    {
        protected sealed override void HandleElements(UIDocument uidoc, ICollection<ElementId> eleIds)
        {
            var doc = uidoc.Document;
            var map = XDocument.Load(SELECTION_SETS).Root.Element("selSetMap");
            // First throws if no dicipline node's name matches current, and Enum.Parse throws on
            // an unknown category name, so a malformed file stops the command.
            var currentSet = map.Elements("dicipline").First(n => n.GetAttr("name") == map.GetAttr("current"));
            var cates = currentSet.Elements("cn")
                .Select(cn => (int)(BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), cn.Value)).ToList();

            // Elements without a category are dropped. Category ids are compared as integers
            // against the parsed BuiltInCategory values.
            var ids = eleIds
                .Where(id => doc.GetElement(id).Category != null && cates.Contains(doc.GetElement(id).Category.Id.IntegerValue))
                .ToList();

            HandleElements(uidoc, currentSet, ids);
        }

        /// <summary>
        /// eleIds holds the ids of the current set's categories.
        /// </summary>
        protected abstract void HandleElements(UIDocument uidoc, XElement currentSet, ICollection<ElementId> eleIds);
    }
}
