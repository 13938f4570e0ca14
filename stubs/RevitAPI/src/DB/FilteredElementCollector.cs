// Part of the stand-in for Revit's API: FilteredElementCollector and the element filters, over the in-memory store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementClassFilter : ElementFilter
    {
        readonly Type type;
        readonly bool inverted;
        public ElementClassFilter(Type type) { this.type = type; }
        public ElementClassFilter(Type type, bool inverted) { this.type = type; this.inverted = inverted; }
        public override bool PassesFilter(Element element) => type.IsInstanceOfType(element) != inverted;
    }

    /// <summary>Passes the elements of any of the classes (their subclasses too), or, inverted, of none of them.</summary>
    public class ElementMulticlassFilter : ElementFilter
    {
        readonly List<Type> types;
        readonly bool inverted;
        public ElementMulticlassFilter(IList<Type> typeList) : this(typeList, false) { }
        public ElementMulticlassFilter(IList<Type> typeList, bool inverted) { types = typeList.ToList(); this.inverted = inverted; }
        public override bool PassesFilter(Element element) => types.Any(t => t.IsInstanceOfType(element)) != inverted;
    }

    public class ElementCategoryFilter : ElementFilter
    {
        readonly int category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = (int)category; }
        public ElementCategoryFilter(ElementId categoryId) { category = categoryId.IntegerValue; }
        public override bool PassesFilter(Element element) => (int)element.category == category && category != -1;
    }

    public class ElementIdSetFilter : ElementFilter
    {
        readonly HashSet<int> ids;
        public ElementIdSetFilter(ICollection<ElementId> idsToInclude) { ids = new HashSet<int>(idsToInclude.Select(id => id.IntegerValue)); }
        public override bool PassesFilter(Element element) => ids.Contains(element.Id.IntegerValue);
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        readonly bool inverted;
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) { this.inverted = inverted; }
        public override bool PassesFilter(Element element) => element is ElementType != inverted;
    }

    public class LogicalOrFilter : ElementFilter
    {
        readonly IList<ElementFilter> filters;
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) { filters = new[] { filter1, filter2 }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters; }
        public override bool PassesFilter(Element element) => filters.Any(f => f.PassesFilter(element));
    }

    public class LogicalAndFilter : ElementFilter
    {
        readonly IList<ElementFilter> filters;
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) { filters = new[] { filter1, filter2 }; }
        public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters; }
        public override bool PassesFilter(Element element) => filters.All(f => f.PassesFilter(element));
    }

    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        readonly Document document;
        readonly ElementId viewId;
        readonly HashSet<ElementId> ids;
        readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document) { this.document = document; }

        /// <summary>The elements visible in the view: model elements and those owned by the view.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            this.document = document;
            this.viewId = viewId;
        }

        /// <summary>Searches only the given elements; an empty collection is refused, as Revit does.</summary>
        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            if (elementIds == null || elementIds.Count == 0) throw new Exceptions.ArgumentException("The input elementIds is empty.");
            this.document = document;
            ids = new HashSet<ElementId>(elementIds);
        }

        public FilteredElementCollector OfClass(Type type) => Where(new ElementClassFilter(type).PassesFilter);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Where(new ElementCategoryFilter(category).PassesFilter);
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Where(new ElementCategoryFilter(categoryId).PassesFilter);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);

        public IList<Element> ToElements() => Elements().ToList();
        public ICollection<ElementId> ToElementIds() => Elements().Select(e => e.Id).ToList();
        public Element FirstElement() => Elements().FirstOrDefault();
        public ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => Elements().Count();

        public IEnumerator<Element> GetEnumerator() => Elements().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }

        FilteredElementCollector Where(Func<Element, bool> filter)
        {
            filters.Add(filter);
            return this;
        }

        IEnumerable<Element> Elements()
        {
            if (filters.Count == 0)
                throw new Exceptions.InvalidOperationException("The collector does not have a filter applied. Extraction or iteration of elements is not permitted without a filter.");
            var all = document.AllElements.ToList();
            if (ids != null) all = all.Where(e => ids.Contains(e.Id)).ToList();
            // Unlike Revit, which returns only what the view shows, this stub keeps every element
            // that is not a type or a view and is either owned by no view or by this one, however
            // hidden, cropped or out of range it is.
            if (viewId != null)
                all = all.Where(e => !(e is ElementType) && !(e is View) && (e.OwnerViewId.IntegerValue == -1 || e.OwnerViewId == viewId)).ToList();
            return all.Where(e => filters.All(f => f(e)));
        }
    }
}
