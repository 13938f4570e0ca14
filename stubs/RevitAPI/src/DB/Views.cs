// Part of the stand-in for Revit's API: view members and view classes (scale, crop box, graphic overrides, view families and types,
// sections and elevations, sheets, table views, schedules and their table data, image views, viewports, view sets).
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

    public enum ViewPlanType { FloorPlan = 1, CeilingPlan = 2 }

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

        BoundingBoxXYZ cropBox = new BoundingBoxXYZ();

        public BoundingBoxXYZ CropBox
        {
            get { return cropBox; }
            set { document.CheckModifiable(); cropBox = value; }
        }

        /// <summary>The view's right direction: the X axis of its crop box, as Revit keeps it.</summary>
        public XYZ RightDirection => cropBox.Transform.BasisX;
        public XYZ UpDirection => cropBox.Transform.BasisY;
        /// <summary>Towards the viewer: the Z axis of the crop box (up, out of a plan).</summary>
        public XYZ ViewDirection => cropBox.Transform.BasisZ;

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

        /// <summary>A view's own state (its hidden elements and overrides) for a transaction to roll back to.</summary>
        internal override object SaveExtra() =>
            new[] { base.SaveExtra(), hidden.ToList(), new Dictionary<int, OverrideGraphicSettings>(overrides) };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            hidden = new HashSet<ElementId>((List<ElementId>)s[1]);
            overrides = new Dictionary<int, OverrideGraphicSettings>((Dictionary<int, OverrideGraphicSettings>)s[2]);
        }
    }

    public class ViewFamilyType : ElementType
    {
        internal ViewFamilyType() { }

        /// <summary>Stand-in: kept as the model file's viewFamily attribute (the enum name).</summary>
        public ViewFamily ViewFamily { get; internal set; }
    }

    public class ViewSection : View
    {
        internal ViewType viewType = ViewType.Section;
        internal ViewSection() { }
        public override ViewType ViewType => viewType;

        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
        {
            var vft = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            if (vft == null || vft.ViewFamily != ViewFamily.Section)
                throw new Exceptions.ArgumentException("viewFamilyTypeId is not a section view family type.");
            var v = (ViewSection)document.Add(new ViewSection());
            v.Name = "Section " + document.AllElements.OfType<ViewSection>().Count(s => s.ViewType == ViewType.Section);
            v.SetTypeId(viewFamilyTypeId);
            return v;
        }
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
            var v = (ViewSection)document.Add(new ViewSection { viewType = ViewType.Elevation });
            v.Name = "Elevation " + document.AllElements.OfType<ViewSection>().Count(s => s.ViewType == ViewType.Elevation) + " - " + "abcd"[index];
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
    public class ViewSchedule : TableView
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

    /// <summary>Base of the table views (schedules).</summary>
    public class TableView : View
    {
        internal TableView() { }
    }

    /// <summary>A rendered or imported image kept as a view.</summary>
    public class ImageView : View
    {
        internal ImageView() { }
        public override ViewType ViewType => ViewType.Rendering;
    }

    /// <summary>A view placed on a sheet.</summary>
    public class Viewport : Element
    {
        internal Viewport() { category = BuiltInCategory.OST_Viewports; }
    }

    /// <summary>A schedule placed on a sheet.</summary>
    public class ScheduleSheetInstance : Element
    {
        internal ScheduleSheetInstance() { }
    }
}
