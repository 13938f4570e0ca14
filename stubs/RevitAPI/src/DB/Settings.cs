// Part of the stand-in for Revit's API: the document's settings (its categories) and parts.
using System;
using System.Collections;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public class Settings
    {
        internal Settings() { }

        /// <summary>Stand-in: Revit's built-in top-level categories.</summary>
        public Categories Categories { get; } = new Categories();
    }

    public class Categories : IEnumerable
    {
        internal Categories() { }

        public int Size => Enum.GetValues(typeof(BuiltInCategory)).Length - 1;

        public Category get_Item(BuiltInCategory categoryId) => Category.GetCategory(null, categoryId);

        /// <summary>The category with the name; null when there is none.</summary>
        public Category get_Item(string name) => this.Cast<Category>().FirstOrDefault(c => c.Name == name);

        public IEnumerator GetEnumerator() =>
            Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Where(c => c != BuiltInCategory.INVALID).Select(c => Category.GetCategory(null, c)).GetEnumerator();
    }

    /// <summary>A part divided from an element; its material is in its "Material" parameter.</summary>
    public class Part : Element
    {
        internal Part() { }
    }

    public partial class Document
    {
        public Settings Settings { get; } = new Settings();
    }
}
