// Part of the stand-in for Revit's API: the curtain-wall element types (mullion and panel types).
namespace Autodesk.Revit.DB
{
    public class MullionType : FamilySymbol
    {
        internal MullionType() { }
    }

    public class PanelType : FamilySymbol
    {
        internal PanelType() { }
    }
}
