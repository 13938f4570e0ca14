// Part of the stand-in for Revit's API: wall joins and a wall's structural usage. The stand-in's walls allow joins at both ends.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralWallUsage { Nonbearing, Bearing, Shear, Combined }
}

namespace Autodesk.Revit.DB
{
    public static class WallUtils
    {
        public static bool IsWallJoinAllowedAtEnd(Wall wall, int end)
        {
            if (end != 0 && end != 1) throw new Exceptions.ArgumentOutOfRangeException("The end must be 0 or 1.");
            return true;
        }
    }
}
