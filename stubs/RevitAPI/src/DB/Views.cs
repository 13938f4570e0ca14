// Part of the stand-in for Revit's API: view members and view classes (scale, graphic overrides, 3D views, view types,
// elevations, sheets, schedules and their table data, view sets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, LoadsReport, PressureLossReport, PanelSchedule,
        GraphicalColumnSchedule, StructuralPlan, Elevation, Section, Detail, FloorPlan, CeilingPlan, AreaPlan, Drafting, Sheet, Legend
    }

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
            Transparency = other.Transparency;
        }

        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public Color ProjectionFillColor { get; private set; } = Color.InvalidColorValue;
        public int Transparency { get; private set; }

        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
        public OverrideGraphicSettings SetProjectionFillColor(Color color) { ProjectionFillColor = color; return this; }

        public OverrideGraphicSettings SetSurfaceTransparency(int transparency)
        {
            if (transparency < 0 || transparency > 100) throw new Exceptions.ArgumentException("The transparency must be between 0 and 100.");
            Transparency = transparency;
            return this;
        }
    }

    public partial class View
    {
        Dictionary<int, OverrideGraphicSettings> overrides = new Dictionary<int, OverrideGraphicSettings>();

        public int Scale
        {
            get { return get_Parameter(BuiltInParameter.VIEW_SCALE)?.AsInteger() ?? 100; }
            set
            {
                (get_Parameter(BuiltInParameter.VIEW_SCALE) ?? AddParameter("View Scale", BuiltInParameter.VIEW_SCALE, StorageType.Integer, 100)).Set(value);
            }
        }

        public bool CropBoxActive { get; set; }

        /// <summary>Keeps a copy of the settings, as Revit does.</summary>
        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings)
        {
            document.CheckModifiable();
            overrides[elementId.IntegerValue] = new OverrideGraphicSettings(overrideGraphicSettings);
        }

        public OverrideGraphicSettings GetElementOverrides(ElementId elementId)
        {
            OverrideGraphicSettings o;
            return overrides.TryGetValue(elementId.IntegerValue, out o) ? new OverrideGraphicSettings(o) : new OverrideGraphicSettings();
        }

        internal override object SaveExtra() => new[] { base.SaveExtra(), new Dictionary<int, OverrideGraphicSettings>(overrides) };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            overrides = new Dictionary<int, OverrideGraphicSettings>((Dictionary<int, OverrideGraphicSettings>)s[1]);
        }
    }

    public class ViewFamilyType : ElementType
    {
        /// <summary>Stand-in: the view family is kept in the type's "View Family" parameter (the enum name).</summary>
        internal ViewFamilyType() { AddParameter("View Family", BuiltInParameter.INVALID, StorageType.String, ""); }

        public ViewFamily ViewFamily
        {
            get
            {
                ViewFamily f;
                return Enum.TryParse(LookupParameter("View Family").AsString(), out f) ? f : ViewFamily.Invalid;
            }
        }
    }

    public partial class View3D
    {
        BoundingBoxXYZ sectionBox;

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            if ((document.GetElement(viewFamilyTypeId) as ViewFamilyType)?.ViewFamily != ViewFamily.ThreeDimensional)
                throw new Exceptions.ArgumentException("viewFamilyTypeId is not a 3D view family type.");
            var v = (View3D)document.Add(new View3D());
            v.Name = "3D View " + document.AllElements.OfType<View3D>().Count();
            v.SetTypeId(viewFamilyTypeId);
            return v;
        }

        public bool IsSectionBoxActive => sectionBox != null;
        public void SetSectionBox(BoundingBoxXYZ boundingBox) { document.CheckModifiable(); sectionBox = boundingBox; }
        public BoundingBoxXYZ GetSectionBox() => sectionBox;
    }

    public class ViewSection : View
    {
        internal ViewSection() { }
        public override ViewType ViewType => ViewType.Elevation;
    }

    public class ElevationMarker : Element
    {
        internal ElevationMarker() { category = BuiltInCategory.OST_Elev; }

        public static ElevationMarker CreateElevationMarker(Document document, ElementId viewFamilyTypeId, XYZ origin, int initialViewScale)
        {
            if ((document.GetElement(viewFamilyTypeId) as ViewFamilyType)?.ViewFamily != ViewFamily.Elevation)
                throw new Exceptions.ArgumentException("viewFamilyTypeId is not an elevation view family type.");
            var m = (ElevationMarker)document.Add(new ElevationMarker());
            m.location = new LocationPoint(m, origin);
            m.SetTypeId(viewFamilyTypeId);
            m.AddParameter("View Scale", BuiltInParameter.VIEW_SCALE, StorageType.Integer, initialViewScale);
            return m;
        }

        /// <summary>The elevation looks along the index's direction (0 west, 1 north, 2 east, 3 south); the plan must be a plan view.</summary>
        public ViewSection CreateElevation(Document document, ElementId viewPlanId, int index)
        {
            if (!(document.GetElement(viewPlanId) is ViewPlan))
                throw new Exceptions.ArgumentException("viewPlanId is not a plan view.");
            if (index < 0 || index > 3) throw new Exceptions.ArgumentOutOfRangeException("index");
            var v = (ViewSection)document.Add(new ViewSection());
            v.Name = "Elevation " + document.AllElements.OfType<ViewSection>().Count() + " - " + "abcd"[index];
            v.Scale = get_Parameter(BuiltInParameter.VIEW_SCALE).AsInteger();
            return v;
        }
    }

    public class ViewSheet : View
    {
        internal ViewSheet() { }
        public override ViewType ViewType => ViewType.DrawingSheet;
        public string SheetNumber { get { return Name; } }
    }

    public class ViewSet : IEnumerable
    {
        readonly List<View> items = new List<View>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(View view) { if (items.Contains(view)) return false; items.Add(view); return true; }
        public bool Contains(View view) => items.Contains(view);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public enum SectionType { None = -1, Header = 0, Body = 1, Summary = 2, Footer = 3 }

    public class ScheduleField
    {
        readonly string name;
        internal ScheduleField(string name) { this.name = name; }
        public string GetName() => name;
        public string ColumnHeading => name;
    }

    public class ScheduleDefinition
    {
        internal readonly List<ScheduleField> fields = new List<ScheduleField>();
        public ElementId CategoryId { get; internal set; } = ElementId.InvalidElementId;
        public int GetFieldCount() => fields.Count;
        public ScheduleField GetField(int index) => fields[index];
    }

    public class TableSectionData
    {
        internal TableSectionData(int rows, int columns) { NumberOfRows = rows; NumberOfColumns = columns; }
        public int NumberOfRows { get; }
        public int NumberOfColumns { get; }
        public int FirstRowNumber => 0;
        public int LastRowNumber => NumberOfRows - 1;
        public int FirstColumnNumber => 0;
        public int LastColumnNumber => NumberOfColumns - 1;
    }

    public class TableData
    {
        readonly ViewSchedule schedule;
        internal TableData(ViewSchedule schedule) { this.schedule = schedule; }
        public int NumberOfSections => 4;

        public TableSectionData GetSectionData(SectionType sectionType)
        {
            if (sectionType == SectionType.Body)
                return new TableSectionData(schedule.BodyRows().Count, schedule.Definition.GetFieldCount());
            if (sectionType == SectionType.Header) return new TableSectionData(1, 1);
            return new TableSectionData(0, 0);
        }
    }

    /// <summary>
    /// Stand-in: a schedule lists the elements of its category, one row each after a row of column headings, with the
    /// values of the parameters named by its fields. The model file holds the definition as
    /// &lt;schedule category="OST_Walls" fields="Mark;Comments"/&gt;.
    /// </summary>
    public class ViewSchedule : View
    {
        internal ViewSchedule() { }
        public override ViewType ViewType => ViewType.Schedule;
        public ScheduleDefinition Definition { get; } = new ScheduleDefinition();
        public TableData GetTableData() => new TableData(this);

        public string GetCellText(SectionType sectionType, int row, int column)
        {
            if (sectionType == SectionType.Header) return Name;
            if (sectionType != SectionType.Body) throw new Exceptions.ArgumentException("The section is empty.");
            var rows = BodyRows();
            if (row < 0 || row >= rows.Count || column < 0 || column >= Definition.GetFieldCount())
                throw new Exceptions.ArgumentOutOfRangeException("row or column");
            return rows[row][column];
        }

        internal List<string[]> BodyRows()
        {
            var rows = new List<string[]> { Definition.fields.Select(f => f.GetName()).ToArray() };
            foreach (Element e in document.AllElements.Where(e => !(e is ElementType) && e.Category != null && e.Category.Id == Definition.CategoryId))
                rows.Add(Definition.fields.Select(f => e.LookupParameter(f.GetName())?.AsValueString() ?? "").ToArray());
            return rows;
        }

        internal void ReadDefinition(XElement x)
        {
            Definition.CategoryId = new ElementId((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)x.Attribute("category")));
            Definition.fields.AddRange(((string)x.Attribute("fields") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => new ScheduleField(n)));
        }

        internal XElement WriteDefinition() => new XElement("schedule",
            new XAttribute("category", (BuiltInCategory)Definition.CategoryId.IntegerValue),
            new XAttribute("fields", string.Join(";", Definition.fields.Select(f => f.GetName()))));
    }
}
