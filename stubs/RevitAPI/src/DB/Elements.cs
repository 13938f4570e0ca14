// Part of the stand-in for Revit's API: the element classes (levels, views, types, grids, curves, walls).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        internal Level()
        {
            category = BuiltInCategory.OST_Levels;
            AddParameter("Elevation", BuiltInParameter.LEVEL_ELEV, StorageType.Double, 0.0);
        }

        public double Elevation
        {
            get { return get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble(); }
            set { get_Parameter(BuiltInParameter.LEVEL_ELEV).Set(value); }
        }

        public static Level Create(Document document, double elevation)
        {
            var level = (Level)document.Add(new Level());
            level.Name = "Level " + document.AllElements.OfType<Level>().Count();
            level.Elevation = elevation;
            return level;
        }
    }

    public partial class View : Element
    {
        internal View()
        {
            category = BuiltInCategory.OST_Views;
            AddParameter("View Name", BuiltInParameter.VIEW_NAME, StorageType.String, "");
        }

        public virtual ViewType ViewType => ViewType.Undefined;
        public bool IsTemplate => false;

        public override string Name
        {
            get { return get_Parameter(BuiltInParameter.VIEW_NAME).AsString(); }
            set { get_Parameter(BuiltInParameter.VIEW_NAME).Set(value); }
        }
    }

    public class ViewPlan : View
    {
        internal ViewPlan() { }
        public override ViewType ViewType => ViewType.FloorPlan;
    }

    public partial class View3D : View
    {
        internal View3D() { }
        public override ViewType ViewType => ViewType.ThreeD;
    }

    public class ElementType : Element
    {
        internal ElementType() { }
    }

    public class FamilySymbol : ElementType
    {
        internal ElementId familyId = ElementId.InvalidElementId;
        internal FamilySymbol() { }
        public Family Family => document.GetElement(familyId) as Family;
    }

    public class Family : Element
    {
        internal Family() { }

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(document.AllElements.OfType<FamilySymbol>().Where(s => s.familyId == Id).Select(s => s.Id));
    }

    public class Grid : Element
    {
        internal Grid() { category = BuiltInCategory.OST_Grids; }

        public Curve Curve => ((LocationCurve)location).Curve;

        public static Grid Create(Document document, Line line) => Create(document, (Curve)line);
        public static Grid Create(Document document, Arc arc) => Create(document, (Curve)arc);

        static Grid Create(Document document, Curve curve)
        {
            var grid = (Grid)document.Add(new Grid());
            grid.location = new LocationCurve(grid, curve);
            grid.Name = document.AllElements.OfType<Grid>().Count().ToString();
            return grid;
        }
    }

    public abstract class CurveElement : Element
    {
        internal CurveElement()
        {
            category = BuiltInCategory.OST_Lines;
            AddParameter("Comments", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, StorageType.String, "");
        }

        public Curve GeometryCurve
        {
            get { return ((LocationCurve)location).Curve; }
            set { ((LocationCurve)location).Curve = value; }
        }
    }

    public class ModelCurve : CurveElement
    {
        internal ModelCurve() { }
    }

    public class DetailCurve : CurveElement
    {
        internal DetailCurve() { }
    }

    public class SketchPlane : Element
    {
        internal Plane plane;
        internal SketchPlane() { }

        public Plane GetPlane() => plane;

        public static SketchPlane Create(Document document, Plane plane)
        {
            var sp = (SketchPlane)document.Add(new SketchPlane());
            sp.plane = plane;
            return sp;
        }
    }

    public class Wall : Element
    {
        internal Wall()
        {
            category = BuiltInCategory.OST_Walls;
            AddParameter("Base Constraint", BuiltInParameter.WALL_BASE_CONSTRAINT, StorageType.ElementId, ElementId.InvalidElementId);
            AddParameter("Structural", BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT, StorageType.Integer, 0);
            AddParameter("Comments", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, StorageType.String, "");
            AddParameter("Mark", BuiltInParameter.ALL_MODEL_MARK, StorageType.String, "");
        }

        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            if (!(document.GetElement(levelId) is Level))
                throw new Exceptions.ArgumentException("levelId is not a level.");
            var wall = (Wall)document.Add(new Wall());
            wall.location = new LocationCurve(wall, curve);
            wall.LevelId = levelId;
            wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT).value = levelId;
            wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).value = structural ? 1 : 0;
            return wall;
        }
    }
}
