// Part of the stand-in for Revit's API: the element base class, categories, locations, references and element sets.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal Document document;
        internal BuiltInCategory category = BuiltInCategory.INVALID;
        internal Location location;
        internal readonly List<Parameter> parameters = new List<Parameter>();
        string name = "";
        internal bool pinned;

        internal Element() { }

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId => "00000000-0000-0000-0000-000000000000-" + Id.IntegerValue.ToString("x8");
        public Document Document => document;
        public bool IsValidObject => document != null && document.GetElement(Id) == this;
        public Category Category => category == BuiltInCategory.INVALID ? null : Category.Get(category);
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        public Location Location => location;

        public virtual string Name
        {
            get { return name; }
            set { document?.CheckModifiable(); name = value; }
        }

        public bool Pinned
        {
            get { return pinned; }
            set { document?.CheckModifiable(); pinned = value; }
        }

        /// <summary>Stand-in: elements with a category, in the model or owned by the view, can be hidden in it; views and types cannot.</summary>
        public bool CanBeHidden(View view) =>
            Category != null && !(this is ElementType) && !(this is View) && (OwnerViewId.IntegerValue == -1 || OwnerViewId == view.Id);

        public bool IsHidden(View view) => view.hidden.Contains(Id);

        /// <summary>Stand-in: the box round the element's location (curve end points or point); null without a location.</summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (this is IndependentTag) return ((IndependentTag)this).TextBox();
            if (this is Floor) return ((Floor)this).Box();
            var pts = location is LocationCurve ? ((LocationCurve)location).Curve.Tessellate()
                : location is LocationPoint ? new List<XYZ> { ((LocationPoint)location).Point } : null;
            if (pts == null) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(pts.Min(q => q.X), pts.Min(q => q.Y), pts.Min(q => q.Z)),
                Max = new XYZ(pts.Max(q => q.X), pts.Max(q => q.Y), pts.Max(q => q.Z)),
            };
        }

        public ParameterSet Parameters => new ParameterSet(parameters);
        public ParameterMap ParametersMap => new ParameterMap(parameters);
        /// <summary>
        /// In this stub the match is on the definition's name alone, so the first parameter with
        /// that name is returned; Revit looks up the parameter of that definition itself.
        /// </summary>
        public Parameter get_Parameter(Definition definition) => parameters.FirstOrDefault(p => p.Definition.Name == definition.Name);

        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            parameterId == BuiltInParameter.INVALID ? null : parameters.FirstOrDefault(p => p.BuiltInParameter == parameterId);

        /// <summary>The old by-name lookup (before LookupParameter).</summary>
        public Parameter get_Parameter(string name) => LookupParameter(name);

        /// <summary>Stand-in: the material ids held in the element's "Material" parameters; paint is not modelled.</summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials) =>
            returnPaintMaterials ? new List<ElementId>()
            : parameters.Where(p => p.StorageType == StorageType.ElementId && p.Definition.Name.Contains("Material") && p.AsElementId().IntegerValue > 0)
                        .Select(p => p.AsElementId()).Distinct().ToList();

        public Parameter get_Parameter(System.Guid guid) => parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);

        public ElementId GetTypeId() =>
            get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM)?.AsElementId() ?? ElementId.InvalidElementId;

        public ElementId ChangeTypeId(ElementId typeId)
        {
            document.CheckModifiable();
            // This stub accepts any element type; Revit also throws when the type is not valid for
            // this element, as Element.IsValidType reports.
            if (!(document.GetElement(typeId) is ElementType))
                throw new Exceptions.ArgumentException("typeId is not a valid element type.");
            SetTypeId(typeId);
            return Id;
        }

        internal void SetTypeId(ElementId typeId) =>
            (get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM)
             ?? AddParameter("Type", BuiltInParameter.ELEM_TYPE_PARAM, StorageType.ElementId, null)).value = typeId;

        /// <summary>The parameters of the element with the name.</summary>
        public IList<Parameter> GetParameters(string name) => Parameters.Cast<Parameter>().Where(p => p.Definition.Name == name).ToList();

        /// <summary>Stand-in: a floor's geometry is the prism of its boundary and thickness, a room's the prism of its boundary and height, a curve element's or a grid's geometry is its curve, a filled region's its boundary curves; the solids
        /// of other elements need Revit's kernel, so they have none here (null, as Revit gives for an element without geometry).</summary>
        public GeometryElement get_Geometry(Options options) =>
            this is Opening ? ((Opening)this).get_Geometry(options)
            : this is Floor && ((Floor)this).boundary.Count > 0 ? new GeometryElement(new GeometryObject[] { ((Floor)this).Prism() })
            : this is Architecture.Room && ((SpatialElement)this).boundary.Count > 0 ? new GeometryElement(new GeometryObject[] { ((SpatialElement)this).Prism() })
            : (this is CurveElement || this is Grid) && location is LocationCurve
                ? new GeometryElement(new GeometryObject[] { ((LocationCurve)location).Curve })
                : this is FilledRegion ? new GeometryElement(((FilledRegion)this).boundaries.SelectMany(l => l)) : null;

        /// <summary>Stand-in: the managed wrapper holds nothing to release.</summary>
        public void Dispose() { }

        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            // This stub always throws here, whereas Revit returns the geometry object that the
            // reference points to.
            throw new System.InvalidOperationException("Element.GetGeometryObjectFromReference needs Revit's kernel.");
        }

        /// <summary>The element itself and what is deleted with it (elements on it as their level or view).</summary>
        public IList<ElementId> GetDependentElements(ElementFilter filter)
        {
            var ids = new List<ElementId> { Id };
            // This stub counts only elements that use this one as their level or owner view; Revit
            // also returns other dependents, such as hosted elements and tags.
            ids.AddRange(document.AllElements.Where(e => e.LevelId == Id || e.OwnerViewId == Id).Select(e => e.Id));
            return ids.Where(id => filter == null || filter.PassesFilter(document.GetElement(id))).ToList();
        }

        internal Parameter AddParameter(string name, BuiltInParameter id, StorageType storage, object value)
        {
            var p = new Parameter(this, name, id, storage, value);
            parameters.Add(p);
            return p;
        }

        /// <summary>The element's changeable state, for a transaction to roll back to.</summary>
        internal object[] SaveState() => new object[]
        {
            name, LevelId, OwnerViewId, location, location?.Value, parameters.ToList(), parameters.Select(p => p.value).ToList(), pinned, SaveExtra()
        };

        internal void RestoreState(object[] s)
        {
            name = (string)s[0]; LevelId = (ElementId)s[1]; OwnerViewId = (ElementId)s[2]; pinned = (bool)s[7];
            location = (Location)s[3];
            if (location != null) location.Value = s[4];
            parameters.Clear();
            parameters.AddRange((List<Parameter>)s[5]);
            var values = (List<object>)s[6];
            for (int i = 0; i < values.Count; i++) parameters[i].value = values[i];
            RestoreExtra(s[8]);
        }
    }

    public class Category
    {
        static readonly Dictionary<BuiltInCategory, Category> all = new Dictionary<BuiltInCategory, Category>();

        Category(BuiltInCategory id)
        {
            Id = new ElementId(id);
            // In this stub the name is built from the enum name by dropping its four-character
            // prefix and putting a space before each inner capital, so OST_GenericModel gives
            // "Generic Model". Revit uses its own display names, which need not match.
            Name = Regex.Replace(id.ToString().Substring(4), "(?<=[a-z])(?=[A-Z])", " ");
        }

        public ElementId Id { get; }
        public string Name { get; }

        /// <summary>Stand-in: the datum, view and annotation categories are annotation ones, the others model ones.</summary>
        public CategoryType CategoryType
        {
            get
            {
                switch ((BuiltInCategory)Id.IntegerValue)
                {
                    case BuiltInCategory.OST_Grids: case BuiltInCategory.OST_Levels: case BuiltInCategory.OST_Views: case BuiltInCategory.OST_TextNotes:
                    case BuiltInCategory.OST_Elev: case BuiltInCategory.OST_Viewports:
                    case BuiltInCategory.OST_Lines: case BuiltInCategory.OST_SketchLines: return CategoryType.Annotation;
                    default: return CategoryType.Model;
                }
            }
        }
        /// <summary>
        /// This stub starts every category black unless the colour is set; Revit reports the
        /// category's line colour from the document's object styles.
        /// </summary>
        public Color LineColor { get; set; } = new Color(0, 0, 0);

        /// <summary>Stand-in: the category's own (unnamed) line style.</summary>
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType type) => new GraphicsStyle { category = (BuiltInCategory)Id.IntegerValue };

        /// <summary>Stand-in: the categories are Revit's built-in top-level ones, without subcategories.</summary>
        public Category Parent => null;
        public CategoryNameMap SubCategories => new CategoryNameMap();

        /// <summary>Stand-in: the model categories whose elements carry material quantities.</summary>
        public bool HasMaterialQuantities
        {
            get
            {
                switch ((BuiltInCategory)Id.IntegerValue)
                {
                    case BuiltInCategory.OST_Walls: case BuiltInCategory.OST_Floors: case BuiltInCategory.OST_Columns:
                    case BuiltInCategory.OST_StructuralColumns: case BuiltInCategory.OST_StructuralFraming:
                    case BuiltInCategory.OST_GenericModel: return true;
                    default: return false;
                }
            }
        }

        public static Category GetCategory(Document document, BuiltInCategory categoryId) =>
            categoryId == BuiltInCategory.INVALID ? null : Get(categoryId);

        /// <summary>The built-in category with this id; null for another id.</summary>
        public static Category GetCategory(Document document, ElementId categoryId) =>
            System.Enum.IsDefined(typeof(BuiltInCategory), categoryId.IntegerValue) ? GetCategory(document, (BuiltInCategory)categoryId.IntegerValue) : null;

        internal static Category Get(BuiltInCategory id)
        {
            lock (all)
            {
                Category c;
                if (!all.TryGetValue(id, out c)) all[id] = c = new Category(id);
                return c;
            }
        }
    }

    public class Location
    {
        internal Element owner;
        internal virtual object Value { get; set; }

        public bool Move(XYZ translation)
        {
            ElementTransformUtils.MoveElement(owner.document, owner.Id, translation);
            return true;
        }

        /// <summary>Turns the element's point or curve about the axis by the angle (radians).</summary>
        public bool Rotate(Line axis, double angle)
        {
            owner.document?.CheckModifiable();
            Transform t = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin);
            Value = Value is XYZ ? (object)t.OfPoint((XYZ)Value) : ((Curve)Value).CreateTransformed(t);
            return true;
        }
    }

    public class LocationPoint : Location
    {
        XYZ point;
        internal LocationPoint(Element owner, XYZ point) { this.owner = owner; this.point = point; }

        public XYZ Point
        {
            get { return point; }
            set { owner.document?.CheckModifiable(); point = value; }
        }

        internal override object Value { get { return point; } set { point = (XYZ)value; } }
    }

    public class LocationCurve : Location
    {
        Curve curve;
        internal LocationCurve(Element owner, Curve curve) { this.owner = owner; this.curve = curve; }

        public Curve Curve
        {
            get { return curve; }
            set { owner.document?.CheckModifiable(); curve = value; }
        }

        internal override object Value { get { return curve; } set { curve = (Curve)value; } }
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        internal Reference(ElementId id, XYZ point) { ElementId = id; GlobalPoint = point; }

        public ElementId ElementId { get; }
        public XYZ GlobalPoint { get; }
        public ElementReferenceType ElementReferenceType { get; internal set; }
    }

    public class ElementSet : IEnumerable
    {
        readonly List<Element> items = new List<Element>();

        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Contains(Element element) => items.Contains(element);
        public bool Erase(Element element) => items.Remove(element);
        public void Clear() => items.Clear();

        public bool Insert(Element element)
        {
            if (items.Contains(element)) return false;
            items.Add(element);
            return true;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The subcategories of a category, by name.</summary>
    public class CategoryNameMap : IEnumerable
    {
        readonly List<Category> items = new List<Category>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class CategorySet : IEnumerable
    {
        readonly List<Category> items = new List<Category>();

        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Contains(Category category) => items.Contains(category);

        public bool Insert(Category category)
        {
            if (items.Contains(category)) return false;
            items.Add(category);
            return true;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
