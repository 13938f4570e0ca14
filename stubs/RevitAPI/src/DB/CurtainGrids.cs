// Part of the stand-in for Revit's API: a curtain wall's grid and its grid lines, as types only (nothing in the stand-in divides curtain walls).
namespace Autodesk.Revit.DB
{
    public class CurtainGrid
    {
    }

    public class CurtainGridLine : Element
    {
    }
}
