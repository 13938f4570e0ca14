// Part of the stand-in for Revit's API: line styles (graphics styles).
namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType { Projection, Cut }

    /// <summary>A line style: its name, and its category (Lines unless the model file gives another).</summary>
    public class GraphicsStyle : Element
    {
        internal GraphicsStyle() { category = BuiltInCategory.OST_Lines; }

        public GraphicsStyleType GraphicsStyleType => GraphicsStyleType.Projection;
        public Category GraphicsStyleCategory => Category;
    }
}
