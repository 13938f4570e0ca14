// Part of the stand-in for Revit's API: legend views and their copies (View.Duplicate) and reference kinds.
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
}
