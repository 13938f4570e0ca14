// Part of the stand-in for Revit's API: colours, graphic overrides, ray casting (which needs Revit's kernel) and save options.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Color
    {
        readonly bool valid = true;
        Color(bool valid) { this.valid = valid; }
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsValid => valid;
        public static Color InvalidColorValue => new Color(false);
    }

    public class OverrideGraphicSettings
    {
        public OverrideGraphicSettings() { }
        public OverrideGraphicSettings(OverrideGraphicSettings other)
        {
            ProjectionLineColor = other.ProjectionLineColor;
            ProjectionFillColor = other.ProjectionFillColor;
            SurfaceForegroundPatternId = other.SurfaceForegroundPatternId;
            Transparency = other.Transparency;
            CutForegroundPatternColor = other.CutForegroundPatternColor;
            CutForegroundPatternId = other.CutForegroundPatternId;
            SurfaceForegroundPatternColor = other.SurfaceForegroundPatternColor;
            ProjectionLineWeight = other.ProjectionLineWeight;
        }

        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public Color ProjectionFillColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public int Transparency { get; private set; }
        public Color CutForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId CutForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public Color SurfaceForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        /// <summary>-1: no override.</summary>
        public int ProjectionLineWeight { get; private set; } = -1;

        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
        public OverrideGraphicSettings SetProjectionFillColor(Color color) { ProjectionFillColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId fillPatternId) { SurfaceForegroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternColor(Color color) { CutForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternId(ElementId fillPatternId) { CutForegroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { SurfaceForegroundPatternColor = color; return this; }

        public OverrideGraphicSettings SetProjectionLineWeight(int lineWeight)
        {
            if (lineWeight != -1 && (lineWeight < 1 || lineWeight > 16)) throw new Exceptions.ArgumentException("The line weight must be -1 or between 1 and 16.");
            ProjectionLineWeight = lineWeight;
            return this;
        }

        public OverrideGraphicSettings SetSurfaceTransparency(int transparency)
        {
            if (transparency < 0 || transparency > 100) throw new Exceptions.ArgumentException("The transparency must be between 0 and 100.");
            Transparency = transparency;
            return this;
        }
    }

    public enum FindReferenceTarget { Element, Mesh, Edge, Curve, Face, All }

    public class ReferenceWithContext
    {
        internal ReferenceWithContext() { }
        public double Proximity { get; }
        /// <summary>
        /// Here GetReference always gives null and Proximity stays 0; in Revit they give the
        /// reference that was hit and its distance from the ray's origin.
        /// </summary>
        public Reference GetReference() => null;
    }

    public class ReferenceIntersector
    {
        public ReferenceIntersector(View3D view3d) { }
        public ReferenceIntersector(ElementId targetElementId, FindReferenceTarget targetType, View3D view3d) { }

        /// <summary>
        /// Here Find always throws and both constructors ignore their arguments; in Revit, Find
        /// casts the ray through the 3D view and returns the references it hits.
        /// </summary>
        public IList<ReferenceWithContext> Find(XYZ origin, XYZ direction)
        {
            throw new System.InvalidOperationException("ReferenceIntersector.Find: ray casting needs Revit's kernel.");
        }
    }

    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
        public bool Rename { get; set; }
    }

    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }

        public bool Contains(XYZ point, double tolerance) =>
            point.X >= MinimumPoint.X - tolerance && point.Y >= MinimumPoint.Y - tolerance && point.Z >= MinimumPoint.Z - tolerance &&
            point.X <= MaximumPoint.X + tolerance && point.Y <= MaximumPoint.Y + tolerance && point.Z <= MaximumPoint.Z + tolerance;
    }
}
