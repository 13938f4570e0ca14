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

        /// <summary>Stand-in: every level of the stand-in's models is bounded.</summary>
        public bool IsUnbounded => false;

        /// <summary>
        /// The name comes from the count of levels including the new one, so a third level gets
        /// "Level 3" even if that name is taken; Revit does not let two levels share a name.
        /// </summary>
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

        internal HashSet<ElementId> hidden = new HashSet<ElementId>();
        internal HashSet<ElementId> isolated;

        public virtual ViewType ViewType => plainViewType;
        /// <summary>
        /// Always false, as this stub has no view templates, so CanBePrinted rests on ViewType
        /// alone; Revit answers true for a template.
        /// </summary>
        public bool IsTemplate => false;
        /// <summary>Stand-in: the view's kind and name, as Revit titles it ("FloorPlan: Level 1").</summary>
        public string Title => ViewType + ": " + Name;
        /// <summary>Templates and views of no printable kind are not printed.</summary>
        public bool CanBePrinted => !IsTemplate && ViewType != ViewType.Undefined;
        public string ViewName => Name;
        public Level GenLevel => document.GetElement(LevelId) as Level;
        /// <summary>Stand-in: the view's work plane, as set (none at first).</summary>
        public SketchPlane SketchPlane { get; set; }
        /// <summary>Stand-in: a plan's origin lies at its level's elevation, other views' at the model's origin.</summary>
        public XYZ Origin => new XYZ(0, 0, GenLevel?.Elevation ?? 0);

        internal readonly HashSet<int> hiddenCategories = new HashSet<int>();

        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            document.CheckModifiable();
            if (hide) hiddenCategories.Add(categoryId.IntegerValue); else hiddenCategories.Remove(categoryId.IntegerValue);
        }

        public bool GetCategoryHidden(ElementId categoryId) => hiddenCategories.Contains(categoryId.IntegerValue);
        public bool GetVisibility(Category category) => !GetCategoryHidden(category.Id);

        public void HideElements(ICollection<ElementId> elementIds) => ChangeHidden(elementIds, true);
        public void UnhideElements(ICollection<ElementId> elementIds) => ChangeHidden(elementIds, false);

        void ChangeHidden(ICollection<ElementId> elementIds, bool hide)
        {
            document.CheckModifiable();
            foreach (var id in elementIds)
                if (document.GetElement(id)?.CanBeHidden(this) != true)
                    throw new Exceptions.ArgumentException("The element " + id + " cannot be hidden in this view.");
            foreach (var id in elementIds) { if (hide) hidden.Add(id); else hidden.Remove(id); }
        }

        /// <summary>Stand-in: temporary isolation is kept on the view, outside the document's undo.</summary>
        public void IsolateElementsTemporary(ICollection<ElementId> elementIds) => isolated = new HashSet<ElementId>(elementIds);

        /// <summary>
        /// Only the hide/isolate mode is cleared here and any other mode is ignored, whereas Revit
        /// switches that mode off too.
        /// </summary>
        public void DisableTemporaryViewMode(TemporaryViewMode mode) { if (mode == TemporaryViewMode.TemporaryHideIsolate) isolated = null; }

        public bool IsElementVisibleInTemporaryViewMode(TemporaryViewMode mode, ElementId elementId) =>
            mode != TemporaryViewMode.TemporaryHideIsolate || isolated == null || isolated.Contains(elementId);

        public override string Name
        {
            get { return get_Parameter(BuiltInParameter.VIEW_NAME).AsString(); }
            set { get_Parameter(BuiltInParameter.VIEW_NAME).Set(value); }
        }
    }

    public class ViewPlan : View
    {
        internal ViewPlan() { }
        /// <summary>
        /// This is FloorPlan even for a plan made from a ceiling plan family type; Revit gives
        /// CeilingPlan for those.
        /// </summary>
        public override ViewType ViewType => ViewType.FloorPlan;

        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            var vft = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            if (vft == null || (vft.ViewFamily != ViewFamily.FloorPlan && vft.ViewFamily != ViewFamily.CeilingPlan))
                throw new Exceptions.ArgumentException("viewFamilyTypeId is not a plan view family type.");
            if (!(document.GetElement(levelId) is Level)) throw new Exceptions.ArgumentException("levelId is not a level.");
            var v = (ViewPlan)document.Add(new ViewPlan { LevelId = levelId });
            v.Name = document.GetElement(levelId).Name + " (" + document.AllElements.OfType<ViewPlan>().Count() + ")";
            v.SetTypeId(viewFamilyTypeId);
            return v;
        }
    }

    public class View3D : View
    {
        ViewOrientation3D orientation = new ViewOrientation3D(new XYZ(0, 0, 0), new XYZ(0, 1, 1).Normalize(), new XYZ(1, -1, -1).Normalize());
        internal View3D() { }
        public override ViewType ViewType => ViewType.ThreeD;
        BoundingBoxXYZ sectionBox;
        public bool IsSectionBoxActive => sectionBox != null;
        public BoundingBoxXYZ GetSectionBox() => sectionBox;
        public void SetSectionBox(BoundingBoxXYZ boundingBox) { document.CheckModifiable(); sectionBox = boundingBox; }

        public ViewOrientation3D GetOrientation() => orientation;

        public void SetOrientation(ViewOrientation3D newViewOrientation3D)
        {
            document.CheckModifiable();
            orientation = newViewOrientation3D;
        }

        /// <summary>Stand-in: a new 3D view named "3D View 1", "3D View 2", … (by the count of 3D views) of the given three-dimensional view family type.</summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            if ((document.GetElement(viewFamilyTypeId) as ViewFamilyType)?.ViewFamily != ViewFamily.ThreeDimensional)
                throw new Exceptions.ArgumentException("viewFamilyTypeId is not a three-dimensional ViewFamilyType.");
            var view = (View3D)document.Add(new View3D());
            view.Name = "3D View " + document.AllElements.OfType<View3D>().Count();
            view.SetTypeId(viewFamilyTypeId);
            return view;
        }
    }

    public class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection)
        {
            EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection;
        }

        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    /// <summary>A filled or masking region drawn in a view.</summary>
    public class FilledRegion : Element
    {
        internal FilledRegion() { category = BuiltInCategory.OST_DetailComponents; }
        public bool IsMasking { get; internal set; }
        internal List<CurveLoop> boundaries = new List<CurveLoop>();

        public IList<CurveLoop> GetBoundaries() => boundaries.ToList();

        /// <summary>A region of the given type, bounded by the loops, in a view.</summary>
        public static FilledRegion Create(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries)
        {
            if (!(document.GetElement(typeId) is FilledRegionType)) throw new Exceptions.ArgumentException("typeId is not a filled region type.");
            if (!(document.GetElement(viewId) is View)) throw new Exceptions.ArgumentException("viewId is not a view.");
            // Only a missing boundary or an empty loop is refused here; Revit also rejects loops
            // that are open or that intersect.
            if (boundaries.Count == 0 || boundaries.Any(b => !b.Any())) throw new Exceptions.ArgumentException("The boundaries are empty.");
            var r = (FilledRegion)document.Add(new FilledRegion());
            r.OwnerViewId = viewId;
            r.boundaries = boundaries.ToList();
            r.SetTypeId(typeId);
            return r;
        }
    }

    /// <summary>A type of filled regions: its name and pattern colour.</summary>
    public class FilledRegionType : ElementType
    {
        internal FilledRegionType() { category = BuiltInCategory.OST_DetailComponents; }
        Color color = new Color(0, 0, 0);

        public Color Color
        {
            get { return color; }
            set { document?.CheckModifiable(); color = value; }
        }

        internal override object SaveExtra() => new object[] { base.SaveExtra(), color };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            color = (Color)s[1];
        }
    }

    public class ElementType : Element
    {
        internal ElementType()
        {
            AddParameter("Description", BuiltInParameter.ALL_MODEL_DESCRIPTION, StorageType.String, "");
            AddParameter("Model", BuiltInParameter.ALL_MODEL_MODEL, StorageType.String, "");
            AddParameter("Type Image", BuiltInParameter.ALL_MODEL_TYPE_IMAGE, StorageType.ElementId, ElementId.InvalidElementId);
        }

        /// <summary>
        /// Empty for every type but a FamilySymbol here; Revit gives system types their system
        /// family's name as well, for example a wall type.
        /// </summary>
        public virtual string FamilyName => "";

        /// <summary>A copy of the type under a new name, with the same parameter values.</summary>
        public ElementType Duplicate(string name)
        {
            document.CheckModifiable();
            if (document.AllElements.Any(e => e.GetType() == GetType() && e.Name == name))
                throw new Exceptions.ArgumentException("The name " + name + " is already in use.");
            var copy = (ElementType)document.Add((Element)System.Activator.CreateInstance(GetType(), true));
            copy.Name = name;
            copy.category = category;
            copy.parameters.Clear();
            // Only the parameters, the category and a symbol's family carry over, so state kept
            // outside parameters, such as a wall type's Kind or a filled region type's Color, is
            // at its default in the copy, unlike in Revit.
            foreach (var p in parameters) copy.AddParameter(p.Definition.Name, p.BuiltInParameter, p.StorageType, p.value).GUID = p.GUID;
            if (copy is FamilySymbol) ((FamilySymbol)copy).familyId = ((FamilySymbol)this).familyId;
            return copy;
        }
    }

    public class FamilySymbol : ElementType
    {
        internal ElementId familyId = ElementId.InvalidElementId;
        internal FamilySymbol() { }
        public Family Family => document.GetElement(familyId) as Family;
        /// <summary>Stand-in: every symbol is ready to be placed.</summary>
        public void Activate() { }
        public bool IsActive => true;
        public override string FamilyName => Family?.Name ?? "";
    }

    /// <summary>A type of the family being edited (family editor).</summary>
    public class FamilyType
    {
        internal FamilyType(string name) { Name = name; }
        public string Name { get; }

        /// <summary>The type's value of each family parameter that has one.</summary>
        internal readonly Dictionary<FamilyParameter, object> values = new Dictionary<FamilyParameter, object>();

        public double? AsDouble(FamilyParameter familyParameter) => Value(familyParameter, StorageType.Double) as double?;
        public int? AsInteger(FamilyParameter familyParameter) => Value(familyParameter, StorageType.Integer) as int?;
        public string AsString(FamilyParameter familyParameter) => Value(familyParameter, StorageType.String) as string;
        public ElementId AsElementId(FamilyParameter familyParameter) => Value(familyParameter, StorageType.ElementId) as ElementId;
        /// <summary>Stand-in: numbers in internal units, as Parameter.AsValueString shows them.</summary>
        public string AsValueString(FamilyParameter familyParameter)
        {
            object v;
            return values.TryGetValue(familyParameter, out v) ? System.Convert.ToString(v is ElementId ? ((ElementId)v).IntegerValue : v, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        object Value(FamilyParameter familyParameter, StorageType storage)
        {
            object v;
            return familyParameter.StorageType == storage && values.TryGetValue(familyParameter, out v) ? v : null;
        }
    }

    /// <summary>Base of the pipe, duct, cable-tray and conduit types.</summary>
    public class MEPCurveType : ElementType
    {
        internal MEPCurveType() { }
    }

    public class Family : Element
    {
        internal Family() { }

        /// <summary>Stand-in: the loaded family file's parameters that no type gives a value, which its instances carry.</summary>
        internal readonly List<FamilyParameter> instanceParameters = new List<FamilyParameter>();

        /// <summary>Stand-in: kept as the model file's placement attribute; a family without one is placed on a level.</summary>
        public FamilyPlacementType FamilyPlacementType { get; internal set; } = FamilyPlacementType.OneLevelBased;

        public FamilySymbolSet Symbols => new FamilySymbolSet(document.AllElements.OfType<FamilySymbol>().Where(t => t.familyId == Id));
        public Category FamilyCategory => Category;

        public ISet<ElementId> GetValidTypes() => GetFamilySymbolIds();

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(document.AllElements.OfType<FamilySymbol>().Where(s => s.familyId == Id).Select(s => s.Id));
    }

    public class Grid : Element
    {
        internal Grid() { category = BuiltInCategory.OST_Grids; }

        public Curve Curve => ((LocationCurve)location).Curve;
        public bool IsCurved => Curve is Arc;

        /// <summary>
        /// The extent mode and view are ignored, and both this method and SetCurveInView work on
        /// the one location curve, so a change made in one view shows in every view; Revit keeps
        /// view-specific extents per view.
        /// </summary>
        public IList<Curve> GetCurvesInView(DatumExtentType extentMode, View view) => new List<Curve> { Curve };

        /// <summary>
        /// Moves the grid's ends along its own line or arc: the new curve must lie on the same one
        /// (same line, or same centre and radius), as Revit demands.
        /// </summary>
        public void SetCurveInView(DatumExtentType extentMode, View view, Curve curve)
        {
            document.CheckModifiable();
            bool same = Curve is Arc a && curve is Arc b
                ? a.Center.IsAlmostEqualTo(b.Center) && System.Math.Abs(a.Radius - b.Radius) < 1e-9 && a.Normal.IsAlmostEqualTo(b.Normal)
                : Curve is Line l && curve is Line m && l.Direction.CrossProduct(m.Direction).GetLength() < 1e-9
                    && (m.GetEndPoint(0) - l.GetEndPoint(0)).CrossProduct(l.Direction).GetLength() < 1e-9;
            if (!same) throw new Exceptions.ArgumentException("The curve is not on the grid's own line or arc.");
            ((LocationCurve)location).Curve = curve;
        }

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

        internal ElementId lineStyleId = ElementId.InvalidElementId;
        /// <summary>The line style (a GraphicsStyle; the model file's lineStyle attribute).</summary>
        public Element LineStyle
        {
            get { return document.GetElement(lineStyleId); }
            // This setter has no open-transaction check, unlike the stub's other setters; Revit
            // refuses this change outside a transaction.
            set { lineStyleId = value.Id; }
        }

        public Curve GeometryCurve
        {
            get { Curve c = ((LocationCurve)location).Curve; c.Reference = new Reference(this); return c; }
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
        /// <summary>The exterior side of a straight wall: left of its location line.</summary>
        public XYZ Orientation
        {
            get
            {
                Curve c = ((LocationCurve)location).Curve;
                return XYZ.BasisZ.CrossProduct((c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize());
            }
        }

        /// <summary>The thickness of the wall's type.</summary>
        public double Width => (document.GetElement(GetTypeId()) as WallType)?.Width ?? 0;

        CurtainGrid curtainGrid;
        /// <summary>The grid of a curtain wall (its type's kind is Curtain); null for other walls.</summary>
        public CurtainGrid CurtainGrid => (document.GetElement(GetTypeId()) as WallType)?.Kind == WallKind.Curtain ? curtainGrid ?? (curtainGrid = new CurtainGrid(this)) : null;
        internal Wall()
        {
            category = BuiltInCategory.OST_Walls;
            AddParameter("Base Constraint", BuiltInParameter.WALL_BASE_CONSTRAINT, StorageType.ElementId, ElementId.InvalidElementId);
            AddParameter("Structural", BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT, StorageType.Integer, 0);
            AddParameter("Comments", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, StorageType.String, "");
            AddParameter("Mark", BuiltInParameter.ALL_MODEL_MARK, StorageType.String, "");
            AddParameter("Location Line", BuiltInParameter.WALL_KEY_REF_PARAM, StorageType.Integer, (int)WallLocationLine.WallCenterline);
        }

        public WallType WallType
        {
            get { return document.GetElement(GetTypeId()) as WallType; }
            set { document.CheckModifiable(); SetTypeId(value.Id); }
        }

        /// <summary>
        /// The flip argument is ignored, so Orientation comes out the same whichever value is
        /// passed; Revit swaps the wall's exterior and interior sides when flip is true.
        /// </summary>
        public static Wall Create(Document document, Curve curve, ElementId wallTypeId, ElementId levelId, double height, double offset, bool flip, bool structural)
        {
            if (!(document.GetElement(wallTypeId) is WallType)) throw new Exceptions.ArgumentException("wallTypeId is not a wall type.");
            var wall = Create(document, curve, levelId, structural);
            wall.SetTypeId(wallTypeId);
            wall.AddParameter("Unconnected Height", BuiltInParameter.WALL_USER_HEIGHT_PARAM, StorageType.Double, height);
            wall.AddParameter("Base Offset", BuiltInParameter.WALL_BASE_OFFSET, StorageType.Double, offset);
            wall.AddParameter("Top Constraint", BuiltInParameter.WALL_HEIGHT_TYPE, StorageType.ElementId, ElementId.InvalidElementId);
            wall.AddParameter("Top Offset", BuiltInParameter.WALL_TOP_OFFSET, StorageType.Double, 0.0);
            wall.AddParameter("Structural Usage", BuiltInParameter.WALL_STRUCTURAL_USAGE_PARAM, StorageType.Integer, 0);
            return wall;
        }

        /// <summary>
        /// This overload sets no type and no height parameter, so GetTypeId stays invalid and Width
        /// is 0; Revit gives the wall the document's default wall type and a height.
        /// </summary>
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
