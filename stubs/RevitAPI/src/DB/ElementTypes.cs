// Part of the stand-in for Revit's API: more element classes (view sheet sets, element types such as wall and text note types, groups, materials, multi-segment grids, toposolid types, topography surfaces, the project information) and the old type sets.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSheetSet : Element
    {
        internal ViewSheetSet() { }
    }

    public class TextNoteType : ElementType
    {
        /// <summary>Stand-in: a new type's text is 2.5 mm high at width factor 1, with no leader arrowhead.</summary>
        internal TextNoteType()
        {
            category = BuiltInCategory.OST_TextNotes;
            AddParameter("Text Size", BuiltInParameter.TEXT_SIZE, StorageType.Double, 2.5 / 304.8);
            AddParameter("Width Factor", BuiltInParameter.TEXT_WIDTH_SCALE, StorageType.Double, 1.0);
            AddParameter("Leader Arrowhead", BuiltInParameter.LEADER_ARROWHEAD, StorageType.ElementId, ElementId.InvalidElementId);
        }

        /// <summary>Old API member (not in current Revit): the type's width factor.</summary>
        public double Width => get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
    }

    public enum WallKind { Unknown = -1, Basic = 0, Curtain = 1, Stacked = 2 }

    public enum WallLocationLine { WallCenterline = 0, CoreCenterline = 1, FinishFaceExterior = 2, FinishFaceInterior = 3, CoreExterior = 4, CoreInterior = 5 }

    public class WallType : ElementType
    {
        internal WallType() { AddParameter("Width", BuiltInParameter.WALL_ATTR_WIDTH_PARAM, StorageType.Double, 0.0); }

        public double Width => get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM).AsDouble();
        public WallKind Kind { get; internal set; } = WallKind.Basic;
    }

    public class FloorType : ElementType
    {
        internal FloorType() { }

        /// <summary>Stand-in: every floor type is a layered (basic) one.</summary>
        public CompoundStructure GetCompoundStructure() => new CompoundStructure();
    }

    public class LevelType : ElementType
    {
        internal LevelType() { }
    }

    public class GridType : ElementType
    {
        internal GridType() { }
    }

    public class Material : Element
    {
        internal Material() { category = BuiltInCategory.OST_Materials; }
    }

    public class Group : Element
    {
        internal readonly List<ElementId> members = new List<ElementId>();
        internal Group() { category = BuiltInCategory.OST_IOSModelGroups; }
        public IList<ElementId> GetMemberIds() => members.ToList();

        /// <summary>Deletes the group (and its type, when no other group uses it) and returns its members.</summary>
        public ICollection<ElementId> UngroupMembers()
        {
            var ids = members.ToList();
            var typeId = GetTypeId();
            document.Delete(Id);
            if (!document.AllElements.OfType<Group>().Any(g => g.GetTypeId() == typeId) && document.GetElement(typeId) != null) document.Delete(typeId);
            return ids;
        }
        public GroupType GroupType => document.GetElement(GetTypeId()) as GroupType;
    }

    public class GroupType : ElementType
    {
        internal GroupType() { }
    }

    public class MultiSegmentGrid : Element
    {
        internal readonly List<ElementId> grids = new List<ElementId>();
        internal MultiSegmentGrid() { category = BuiltInCategory.OST_Grids; }
        public ICollection<ElementId> GetGridIds() => grids.ToList();

        /// <summary>Stand-in: whether a segment is an arc.</summary>
        public bool IsCurved => grids.Any(id => (document.GetElement(id) as Grid)?.IsCurved == true);
    }

    /// <summary>The old typed element sets (Document.WallTypes and the like), read-only lists here.</summary>
    public class TypeSet<T> : IEnumerable where T : Element
    {
        internal readonly List<T> items;
        internal TypeSet(IEnumerable<T> items) { this.items = items.ToList(); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class WallTypeSet : TypeSet<WallType> { internal WallTypeSet(IEnumerable<WallType> t) : base(t) { } }
    public class FloorTypeSet : TypeSet<FloorType> { internal FloorTypeSet(IEnumerable<FloorType> t) : base(t) { } }
    public class LevelTypeSet : TypeSet<LevelType> { internal LevelTypeSet(IEnumerable<LevelType> t) : base(t) { } }
    public class GridTypeSet : TypeSet<GridType> { internal GridTypeSet(IEnumerable<GridType> t) : base(t) { } }
    public class TextNoteTypeSet : TypeSet<TextNoteType> { internal TextNoteTypeSet(IEnumerable<TextNoteType> t) : base(t) { } }
    public class FamilySymbolSet : TypeSet<FamilySymbol> { internal FamilySymbolSet(IEnumerable<FamilySymbol> t) : base(t) { } }

    /// <summary>The project's information (its name and number), one element per document.</summary>
    public class ProjectInfo : Element
    {
        internal ProjectInfo()
        {
            base.Name = "Project Information";
            AddParameter("Project Name", BuiltInParameter.PROJECT_NAME, StorageType.String, "");
            AddParameter("Project Number", BuiltInParameter.PROJECT_NUMBER, StorageType.String, "");
        }

        public new string Name
        {
            get { return get_Parameter(BuiltInParameter.PROJECT_NAME).AsString(); }
            set { get_Parameter(BuiltInParameter.PROJECT_NAME).Set(value); }
        }

        public string Number
        {
            get { return get_Parameter(BuiltInParameter.PROJECT_NUMBER).AsString(); }
            set { get_Parameter(BuiltInParameter.PROJECT_NUMBER).Set(value); }
        }
    }

    public partial class Document
    {
        /// <summary>Stand-in: a model without the element (a new project, a model file without one) gets it when first asked.</summary>
        public ProjectInfo ProjectInformation
        {
            get
            {
                var info = AllElements.OfType<ProjectInfo>().FirstOrDefault();
                if (info != null) return info;
                bool wasLoading = loading;
                loading = true;
                info = (ProjectInfo)Add(new ProjectInfo());
                loading = wasLoading;
                return info;
            }
        }

        public WallTypeSet WallTypes => new WallTypeSet(AllElements.OfType<WallType>());
        public FloorTypeSet FloorTypes => new FloorTypeSet(AllElements.OfType<FloorType>());
        public LevelTypeSet LevelTypes => new LevelTypeSet(AllElements.OfType<LevelType>());
        public GridTypeSet GridTypes => new GridTypeSet(AllElements.OfType<GridType>());
        public TextNoteTypeSet TextNoteTypes => new TextNoteTypeSet(AllElements.OfType<TextNoteType>());

        /// <summary>Stand-in: the store sets no default types, so there is none for any group.</summary>
        public ElementId GetDefaultElementTypeId(ElementTypeGroup defaultTypeId) => ElementId.InvalidElementId;
    }

    public class ToposolidType : ElementType
    {
        internal ToposolidType() { }
    }

    public class DWGImportOptions
    {
        public DWGImportOptions() { }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class TopographySurface : Element
    {
        internal TopographySurface() { category = BuiltInCategory.OST_Topography; }
    }
}
