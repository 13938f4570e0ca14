// Part of the stand-in for Revit's API: family instances, placed symbols of a family.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        internal FamilyInstance() { }

        public FamilySymbol Symbol => document.GetElement(GetTypeId()) as FamilySymbol;
        public Structure.StructuralType StructuralType { get; internal set; }
    }
}
