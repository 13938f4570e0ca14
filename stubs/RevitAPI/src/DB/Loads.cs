// Part of the stand-in for Revit's API: structural loads (Autodesk.Revit.DB.Structure), elements without a category.
namespace Autodesk.Revit.DB.Structure
{
    public class LoadBase : Element
    {
        internal LoadBase() { }
    }

    public class PointLoadBase : LoadBase
    {
        internal PointLoadBase() { }
    }

    public class LineLoadBase : LoadBase
    {
        internal LineLoadBase() { }
    }

    public class RegionLoadBase : LoadBase
    {
        internal RegionLoadBase() { }
    }
}
