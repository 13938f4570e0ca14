// Part of the stand-in for Revit's API: legend views and their copies (View.Duplicate), reference kinds, parameters by name and
// the dimensions that legends hold.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDuplicateOption { Duplicate, AsDependent, WithDetailing }

    public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE, REFERENCE_TYPE_FOREIGN, REFERENCE_TYPE_INSTANCE, REFERENCE_TYPE_CUT_EDGE, REFERENCE_TYPE_MESH, REFERENCE_TYPE_SUBELEMENT }

    public partial class View
    {
        /// <summary>Stand-in: the kind of a view that has no class of its own (a legend); set by the model file's viewType.</summary>
        internal ViewType plainViewType = ViewType.Undefined;

        /// <summary>Stand-in: a copy of the view (its class, kind, level and scale) named "name Copy n"; no detailing is copied.</summary>
        public ElementId Duplicate(ViewDuplicateOption duplicateOption)
        {
            document.CheckModifiable();
            var copy = (View)document.Add((Element)System.Activator.CreateInstance(GetType(), true));
            copy.plainViewType = plainViewType;
            copy.LevelId = LevelId;
            copy.Scale = Scale;
            int n = 1;
            while (document.AllElements.OfType<View>().Any(v => v.Name == Name + " Copy " + n)) n++;
            copy.Name = Name + " Copy " + n;
            return copy.Id;
        }
    }

    public static class ElementParameters
    {
        /// <summary>The parameters of the element with the name (Element.GetParameters).</summary>
        public static IList<Parameter> GetParameters(this Element element, string name) =>
            element.Parameters.Cast<Parameter>().Where(p => p.Definition.Name == name).ToList();
    }

    public static class DimensionCreation
    {
        /// <summary>A dimension in the view along the line, measuring between the references (at least two) (Creation.Document.NewDimension).</summary>
        public static Dimension NewDimension(this Creation.Document create, View view, Line line, ReferenceArray references)
        {
            if (references == null || references.Size < 2 || references.items.Contains(null))
                throw new Exceptions.ArgumentException("The references are not geometric references.");
            var d = (Dimension)view.Document.Add(new Dimension());
            d.location = new LocationCurve(d, line);
            d.OwnerViewId = view.Id;
            d.References.items.AddRange(references.items);
            return d;
        }
    }
}
