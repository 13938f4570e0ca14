// Part of the stand-in for Revit's API: line styles (graphics styles), the document's category settings and the categories' line colours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType { Projection, Cut }

    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    /// <summary>A line style: its name, and its category (Lines unless the model file gives another).</summary>
    public class GraphicsStyle : Element
    {
        internal GraphicsStyle() { category = BuiltInCategory.OST_Lines; }

        public GraphicsStyleType GraphicsStyleType => GraphicsStyleType.Projection;
        public Category GraphicsStyleCategory => Category;
    }

    public class Settings
    {
        internal Settings() { }
        public Categories Categories { get; } = new Categories();
    }

    /// <summary>Stand-in: Revit's built-in categories.</summary>
    public class Categories : IEnumerable
    {
        internal Categories() { }

        IEnumerable<Category> All => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
            .Where(c => c != BuiltInCategory.INVALID).Distinct().Select(Category.Get);

        public int Size => All.Count();
        public Category get_Item(string name) => All.FirstOrDefault(c => c.Name == name);
        public Category get_Item(BuiltInCategory id) => Category.Get(id);
        public IEnumerator GetEnumerator() => All.GetEnumerator();
    }

    public partial class Document
    {
        Settings settings;
        public Settings Settings => settings ?? (settings = new Settings());
    }
}
