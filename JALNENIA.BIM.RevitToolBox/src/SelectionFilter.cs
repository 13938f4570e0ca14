/*
 * A Revit ISelectionFilter for pick calls. It accepts elements through a caller predicate or
 * through a list of built-in categories, optionally gated by a ControlValidator. References such
 * as faces or points are always allowed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Selection Filter类
    /// </summary>
    /// <remarks>包含允许选择元素或者表面的方法的筛选器</remarks>
    public sealed class SelectionFilter<T> : ISelectionFilter where T : Element
    {
        Document doc; 
        BuiltInCategory[] builtinCategorys;
        ControlValidator validator;
        //谓词委托，供用户传入谓词，判断是否可选
        Func<Element, bool> _predicate;

        public SelectionFilter(Document document, params BuiltInCategory[] builtinCategorys)
        {
            this.doc = document;
            this.builtinCategorys = builtinCategorys;
            this.validator = null;
        }

        public SelectionFilter(Document doc, ControlValidator validator, params BuiltInCategory[] builtinCategorys)
        {
            this.doc = doc;
            this.validator = validator;
            this.builtinCategorys = builtinCategorys;
        }

        /// <summary>
        /// With a predicate, only that predicate is consulted, so the document and category list
        /// are not needed.
        /// </summary>
        public SelectionFilter(Document doc, Func<Element,bool> predicate)
        {
            this._predicate = predicate;
        }

        public SelectionFilter(Document doc, Func<Element, bool> predicate,ControlValidator validator)
        {
            this._predicate = predicate;
            this.validator = validator;
        }

        public bool AllowElement(Element element)
        {
            // A predicate decides alone; the validator and the categories are skipped even when a
            // validator was given.
            if(_predicate!=null)
                return _predicate(element);

            // The validator is checked for every element; while RevitPerformValidation returns
            // false, nothing can be picked.
            if (this.validator != null && !this.validator.RevitPerformValidation())
                return false;

            if (element.Category == null)
                return false;

            // Built-in category ids equal their BuiltInCategory enum values, so the cast compares
            // directly. Elements without a category have already been rejected.
            if (!builtinCategorys.Contains((BuiltInCategory)element.Category.Id.IntegerValue))
                return false;

            return true;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return true;
        }
    }
}
