// Part of the stand-in for Revit's API: datum extents and dimension style types, as the grid tools name them.
namespace Autodesk.Revit.DB
{
    public enum DatumExtentType { Model, ViewSpecific }

    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, SpotElevation, SpotCoordinate, SpotSlope, Diameter, LinearFixed, DiameterLinked, AlignmentStationLabel }
}
