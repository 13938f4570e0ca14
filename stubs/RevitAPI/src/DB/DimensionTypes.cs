// Part of the stand-in for Revit's API: dimension styles (DimensionType), elements of a model file like any type.
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType
    {
        internal DimensionType() { }
        public DimensionStyleType StyleType { get; internal set; }
    }
}
