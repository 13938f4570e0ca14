// Part of the stand-in for Revit's API: the built-in enumerations of categories, parameters and views.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Lines = -2000051,
        OST_Columns = -2000100,
        OST_GenericModel = -2000151,
        OST_Rooms = -2000160,
        OST_Grids = -2000220,
        OST_Levels = -2000240,
        OST_Dimensions = -2000260,
        OST_Views = -2000279,
        OST_TextNotes = -2000300,
        OST_StructuralFraming = -2001320,
        OST_StructuralColumns = -2001330,
        OST_MechanicalEquipment = -2001140,
        OST_LightingFixtures = -2001120,
        OST_DuctCurves = -2008000,
        OST_FlexDuctCurves = -2008020,
        OST_PipeCurves = -2008044,
        OST_FlexPipeCurves = -2008050,
        OST_CableTray = -2008130,
        OST_Conduit = -2008132,
        OST_DetailComponents = -2002000,
        OST_Materials = -2000700,
        OST_IOSModelGroups = -2000095,
        OST_Elev = -2000535,
        OST_Areas = -2003200,
        OST_Topography = -2001340,
        OST_MEPSpaces = -2003600,
        OST_HVAC_Zones = -2008107,
        OST_Viewports = -2000510,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ELEM_TYPE_PARAM,
        LEVEL_ELEV,
        ALL_MODEL_MARK,
        ALL_MODEL_INSTANCE_COMMENTS,
        WALL_BASE_CONSTRAINT,
        WALL_STRUCTURAL_SIGNIFICANT,
        ROOM_NAME,
        ROOM_NUMBER,
        VIEW_NAME,
        ALL_MODEL_DESCRIPTION,
        ALL_MODEL_MODEL,
        SYMBOL_FAMILY_NAME_PARAM,
        ALL_MODEL_TYPE_IMAGE,
        STRUCTURAL_BOX_CONTROLLED,
        SYMBOL_NAME_PARAM,
        STRUCTURAL_COLUMN_BASE_FLIP,
        DATUM_TEXT,
        WALL_USER_HEIGHT_PARAM,
        WALL_BASE_OFFSET,
        VIEW_SCALE,
        TEXT_SIZE,
        LEADER_ARROWHEAD,
        TEXT_WIDTH_SCALE,
        PROJECT_NAME,
        PROJECT_NUMBER,
        ELEM_CATEGORY_PARAM,
        VIEW_DISCIPLINE,
        VIEWER_SUBDISCIPLINE,
        ELEM_ASSEMBLY_NAME,
    }

    public enum ElementTypeGroup { ConduitType }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum ViewType
    {
        Undefined, FloorPlan, EngineeringPlan, AreaPlan, CeilingPlan, Elevation, Section, Detail, ThreeD,
        Schedule, DraftingView, DrawingSheet, Legend, Report, ProjectBrowser, Walkthrough, Rendering, Internal
    }

    public enum TemporaryViewMode { RevealHiddenElements, TemporaryHideIsolate, WorksharingDisplay, RevealConstraints, TemporaryViewProperties }
}
