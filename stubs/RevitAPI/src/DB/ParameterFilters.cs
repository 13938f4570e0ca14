// Part of the stand-in for Revit's API: the parameter filter rules and the element parameter filter, over the elements' stored parameters.
using System;

namespace Autodesk.Revit.DB
{
    public abstract class FilterRule
    {
        internal abstract bool Passes(Element element);
    }

    /// <summary>A string parameter equal to the value (the built-in parameter named by its id).</summary>
    public class FilterStringRule : FilterRule
    {
        readonly BuiltInParameter parameter;
        readonly string value;
        readonly bool caseSensitive;

        internal FilterStringRule(ElementId parameter, string value, bool caseSensitive)
        {
            this.parameter = (BuiltInParameter)parameter.IntegerValue;
            this.value = value;
            this.caseSensitive = caseSensitive;
        }

        internal override bool Passes(Element element)
        {
            var p = element.get_Parameter(parameter);
            return p != null && p.StorageType == StorageType.String
                && string.Equals(p.AsString(), value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, string value, bool caseSensitive) =>
            new FilterStringRule(parameter, value, caseSensitive);
    }

    public class ElementParameterFilter : ElementFilter
    {
        readonly FilterRule rule;
        readonly bool inverted;
        public ElementParameterFilter(FilterRule rule) : this(rule, false) { }
        public ElementParameterFilter(FilterRule rule, bool inverted) { this.rule = rule; this.inverted = inverted; }
        public override bool PassesFilter(Element element) => rule.Passes(element) != inverted;
    }
}
