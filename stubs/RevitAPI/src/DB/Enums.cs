// Part of the stand-in for Revit's API: the built-in enumerations of categories, parameters and views.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// This stub lists only a subset of Revit's built-in categories.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_StairsRailing = -2000126,
        OST_SketchLines = -2000045,
        OST_TitleBlocks = -2000280,
        OST_Dimensions = -2000260,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Lines = -2000051,
        OST_Columns = -2000100,
        OST_CurtainWallPanels = -2000170,
        OST_CurtainWallMullions = -2000171,
        OST_CurtainGrids = -2000321,
        OST_GenericModel = -2000151,
        OST_Rooms = -2000160,
        OST_RoomTags = -2000480,
        OST_Grids = -2000220,
        OST_Levels = -2000240,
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
        OST_Mass = -2003400,
        OST_Topography = -2001340,
        OST_MEPSpaces = -2003600,
        OST_HVAC_Zones = -2008107,
        OST_Viewports = -2000510,
        OST_IOSDetailGroups = -2000096,
        OST_DuctFitting = -2008010,
        OST_DuctAccessory = -2008016,
        OST_DuctTerminal = -2008013,
        OST_PipeFitting = -2008049,
        OST_PipeAccessory = -2008055,
        OST_Sprinklers = -2008099,
        OST_ConduitFitting = -2008128,
        OST_CurveBasedFamilyConduit = -2008134,
        OST_DuctSystem = -2008015,
        OST_PipingSystem = -2008043,
        OST_FloorOpening = -2000898,
        OST_SWallRectOpening = -2000999,
        OST_StructuralOpening = -2001400,
        OST_GenericAnnotation = -2000150,
        OST_CLines = -2000530,
        OST_RvtLinks = -2001352,
        OST_MechanicalEquipmentTags = -2005015,
        OST_LinePatterns = -2000120,
    }

    /// <summary>
    /// Members after INVALID count up from zero in this stub. Casting one to int therefore gives a
    /// different number than in Revit, whose built-in parameter values are negative, and the list
    /// holds only a subset of Revit's parameters.
    /// </summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        ELEM_TYPE_PARAM,
        LEVEL_ELEV,
        ALL_MODEL_MARK,
        ALL_MODEL_TYPE_NAME,
        ALL_MODEL_INSTANCE_COMMENTS,
        WALL_BASE_CONSTRAINT,
        WALL_STRUCTURAL_SIGNIFICANT,
        ROOM_NAME,
        ROOM_NUMBER,
        ROOM_LEVEL_ID,
        ROOM_UPPER_LEVEL,
        ROOM_UPPER_OFFSET,
        ROOM_LOWER_OFFSET,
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
        WALL_KEY_REF_PARAM,
        FLOOR_PARAM_IS_STRUCTURAL,
        STRUCTURAL_SECTION_WIDTH,
        DOOR_WIDTH,
        VIEW_SCALE,
        TEXT_SIZE,
        LEADER_ARROWHEAD,
        ARROW_TYPE,
        TEXT_WIDTH_SCALE,
        PROJECT_NAME,
        PROJECT_NUMBER,
        ELEM_CATEGORY_PARAM,
        VIEW_DISCIPLINE,
        VIEWER_SUBDISCIPLINE,
        ELEM_ASSEMBLY_NAME,
        RBS_DUCT_SYSTEM_ABBREVIATION_PARAM,
        RBS_CURVE_WIDTH_PARAM,
        RBS_CURVE_HEIGHT_PARAM,
        RBS_PIPE_DIAMETER_PARAM,
        RBS_PIPE_SLOPE,
        RBS_PIPING_SYSTEM_TYPE_PARAM,
        UNIFORMAT_CODE,
        WALL_ATTR_WIDTH_PARAM,
        FLOOR_ATTR_THICKNESS_PARAM,
        FLOOR_HEIGHTABOVELEVEL_PARAM,
        INSTANCE_SILL_HEIGHT_PARAM,
        ALL_MODEL_TYPE_COMMENTS,
        WALL_TOP_OFFSET,
        WALL_HEIGHT_TYPE,
        WALL_STRUCTURAL_USAGE_PARAM,
        LEVEL_IS_BUILDING_STORY,
        FAMILY_BASE_LEVEL_PARAM,
        FAMILY_BASE_LEVEL_OFFSET_PARAM,
        FAMILY_TOP_LEVEL_PARAM,
        FAMILY_TOP_LEVEL_OFFSET_PARAM,
        INSTANCE_ELEVATION_PARAM,
        INSTANCE_HEAD_LEVEL_PARAM,
        INSTANCE_HEAD_OFFSET_PARAM,
        STRUCTURAL_BEND_DIR_ANGLE,
        INSTANCE_REFERENCE_LEVEL_PARAM,
        STRUCTURAL_MATERIAL_PARAM,
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1, PG_DATA, PG_TITLE, PG_IFC_ANALYTICAL, PG_CONSTRAINTS, PG_GEOMETRY, PG_TEXT, PG_CONSTRUCTION, PG_GRAPHICS, PG_IDENTITY_DATA,
        PG_MATERIALS, PG_GENERAL
    }

    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, FamilyType }

    public enum ElementTypeGroup { ConduitType }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum ViewType
    {
        Undefined, FloorPlan, EngineeringPlan, AreaPlan, CeilingPlan, Elevation, Section, Detail, ThreeD,
        Schedule, DraftingView, DrawingSheet, Legend, Report, ProjectBrowser, Walkthrough, Rendering, Internal
    }

    public enum TemporaryViewMode { RevealHiddenElements, TemporaryHideIsolate, WorksharingDisplay, RevealConstraints, TemporaryViewProperties }
}
