/*
 * Lists Revit model categories as an enum whose member names and negative integer values follow
 * the OST_ members of Revit's BuiltInCategory, so an integer cast turns a value into the matching
 * built-in category. Most members carry a System.ComponentModel Description holding a Chinese
 * display name, and the rest carry none. The members are not in numeric order, and each one sets
 * its value explicitly, so adding, moving or reordering members changes no existing value.
 */
using System.ComponentModel;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Because every member sets its own value and none is 0, the default value of this type names
    /// no category, so an uninitialized field or a failed lookup that returns default holds an
    /// unnamed value.
    /// </summary>
    public enum RevitModelCatagory
    {
        /// <summary>
        /// A DescriptionAttribute lookup finds only the label. The member name stays the OST_
        /// identifier, so Enum.Parse must be given the OST_ name, not the Chinese text.
        /// </summary>
        [Description("通风区域")]
        OST_HVAC_Zones = -2008107,
        [Description("专用设备")]
        OST_SpecialityEquipment = -2001350,
        [Description("体量")]
        OST_Mass = -2003400,
        [Description("停车场")]
        OST_Parking = -2001180,
        [Description("光栅图像")]
        OST_RasterImages = -2000560,
        [Description("卫浴装置")]
        OST_PlumbingFixtures = -2001160,
        [Description("喷头")]
        OST_Sprinklers = -2008099,
        [Description("地形")]
        OST_Topography = -2001340,
        [Description("场地")]
        OST_Site = -2001260,
        [Description("坡道")]
        OST_Ramps = -2000180,
        [Description("墙")]
        OST_Walls = -2000011,
        [Description("天花板")]
        OST_Ceilings = -2000038,
        [Description("安全设备")]
        OST_SecurityDevices = -2008079,
        [Description("家具")]
        OST_Furniture = -2000080,
        [Description("家具系统")]
        OST_FurnitureSystems = -2001100,
        [Description("线束")]
        OST_Wire = -2008039,
        [Description("屋顶")]
        OST_Roofs = -2000035,
        [Description("常规模型")]
        OST_GenericModel = -2000151,
        [Description("幕墙嵌板")]
        OST_CurtainWallPanels = -2000170,
        [Description("幕墙竖梃")]
        OST_CurtainWallMullions = -2000171,
        [Description("幕墙系统")]
        OST_CurtaSystem = -2000340,
        [Description("房间")]
        OST_Rooms = -2000160,
        [Description("护理呼叫设备")]
        OST_NurseCallDevices = -2008077,
        [Description("数据设备")]
        OST_DataDevices = -2008083,
        [Description("机械设备")]
        OST_MechanicalEquipment = -2001140,
        [Description("结构柱")]
        OST_Columns = -2000100,
        /// <summary>
        /// This member has no Description, so reading its attribute finds none, and code that shows
        /// labels needs another source for it.
        /// </summary>
        OST_StairsRailing = -2000126,
        [Description("植物")]
        OST_Planting = -2001360,
        [Description("楼板")]
        OST_Floors = -2000032,
        [Description("楼梯")]
        OST_Stairs = -2000120,
        [Description("橱柜")]
        OST_Casework = -2001000,
        [Description("火警设备")]
        OST_FireAlarmDevices = -2008085,
        [Description("照明设备")]
        OST_LightingDevices = -2008087,
        [Description("照明装置")]
        OST_LightingFixtures = -2001120,
        [Description("场地构件")]
        OST_Entourage = -2001370,
        [Description("电气装置")]
        OST_ElectricalFixtures = -2001060,
        [Description("电气设备")]
        OST_ElectricalEquipment = -2001040,
        [Description("电缆桥架")]
        OST_CableTray = -2008130,
        [Description("电缆管件")]
        OST_CableTrayFitting = -2008126,
        [Description("通信设备")]
        OST_TelephoneDevices = -2008075,
        [Description("空间")]
        OST_MEPSpaces = -2003600,
        [Description("窗")]
        OST_Windows = -2000014,
        [Description("竖井洞口")]
        OST_ShaftOpening = -2000996,
        [Description("管段")]
        OST_PipeFitting = -2008049,
        [Description("管路附件")]
        OST_PipeAccessory = -2008055,
        [Description("管道")]
        OST_PipeCurves = -2008044,
        [Description("管道占位符")]
        OST_PlaceHolderPipes = -2008161,
        [Description("管道绝热层")]
        OST_PipeInsulations = -2008122,
        [Description("线")]
        OST_Lines = -2000051,
        [Description("导管")]
        OST_Conduit = -2008132,
        [Description("导管管件")]
        OST_ConduitFitting = -2008128,
        [Description("结构加劲板")]
        OST_StructuralStiffener = -2001354,
        [Description("面层钢筋")]
        OST_AreaRein = -2009003,
        [Description("结构基础")]
        OST_StructuralFoundation = -2001300,
        /// <summary>
        /// These four structural members carry no Description, unlike OST_StructuralFoundation just
        /// above them.
        /// </summary>
        OST_StructuralColumns = -2001330,
        OST_StructuralTruss = -2001336,
        OST_StructuralFraming = -2001320,
        OST_StructuralFramingSystem = -2001327,
        [Description("路径相关钢筋")]
        OST_PathRein = -2009009,
        [Description("结构连接")]
        OST_StructConnections = -2009030,
        [Description("钢筋")]
        OST_Rebar = -2009000,
        [Description("钢筋网片")]
        OST_FabricReinforcement = -2009016,
        [Description("钢筋网片区域")]
        OST_FabricAreas = -2009017,
        [Description("详图构件")]
        OST_DetailComponents = -2002000,
        [Description("柔性管道")]
        OST_FlexPipeCurves = -2008050,
        [Description("柔性风管")]
        OST_FlexDuctCurves = -2008020,
        [Description("通讯设备")]
        OST_CommunicationDevices = -2008081,
        [Description("道路")]
        OST_Roads = -2001220,
        [Description("门")]
        OST_Doors = -2000023,
        [Description("零件")]
        OST_Parts = -2000269,
        [Description("面积")]
        OST_Areas = -2003200,
        [Description("风管")]
        OST_DuctCurves = -2008000,
        [Description("风管内衬")]
        OST_DuctLinings = -2008124,
        [Description("风管占位符")]
        OST_PlaceHolderDucts = -2008160,
        [Description("风管管件")]
        OST_DuctFitting = -2008010,
        [Description("风管附件")]
        OST_DuctAccessory = -2008016,
        [Description("风管隔热层")]
        OST_DuctInsulations = -2008123,
        [Description("风道末端")]
        OST_DuctTerminal = -2008013,
        /// <summary>
        /// From here on, the analytical members, the load members and most opening members carry no
        /// Description, so only the few labelled ones below give a display name.
        /// </summary>
        OST_FoundationSlabAnalytical = -2009643,
        OST_WallAnalytical = -2009640,
        OST_BraceAnalytical = -2009633,
        OST_WallFoundationAnalytical = -2009642,
        OST_ColumnAnalytical = -2009636,
        OST_BeamAnalytical = -2009630,
        OST_FloorAnalytical = -2009639,
        OST_IsolatedFoundationAnalytical = -2009641,
        OST_AnalyticalNodes = -2009645,
        OST_LinksAnalytical = -2009657,
        /// <summary>
        /// The load members are not kept together: OST_AreaLoads, OST_LineLoads and OST_PointLoads
        /// appear further down, so check the whole enum before adding a load category to avoid a
        /// duplicate name.
        /// </summary>
        OST_InternalLoads = -2005204,
        OST_Loads = -2005200,
        OST_LoadCases = -2005210,
        OST_BoundaryConditions = -2005301,
        OST_ShaftOpeningHiddenLines = -2009513,
        OST_MassOpening = -2003417,
        OST_ArcWallRectOpening = -2000999,
        OST_DormerOpeningIncomplete = -2000998,
        OST_SWallRectOpening = -2000997,
        OST_StructuralFramingOpening = -2000995,
        OST_ColumnOpening = -2000994,
        /// <summary>
        /// Ceiling, floor and roof openings are the only opening members here with a label.
        /// </summary>
        [Description("天花板洞口")]
        OST_CeilingOpening = -2000899,
        [Description("楼板洞口")]
        OST_FloorOpening = -2000898,
        [Description("屋顶洞口")]
        OST_RoofOpening = -2000897,
        OST_IOSOpening = -2000810,
        OST_DoorsOpeningProjection = -2000027,
        OST_DoorsOpeningCut = -2000026,
        OST_WindowsOpeningProjection = -2000022,
        OST_WindowsOpeningCut = -2000021,
        OST_MEPSpaceSeparationLines = -2000831,
        [Description("场地标高")]
        OST_BuildingPad = -2001263,
        OST_AreaLoads = -2005203,
        OST_LineLoads = -2005202,
        OST_PointLoads = -2005201,
        /// <summary>
        /// The trailing comma after this last member is allowed in C#, so a new member can be
        /// appended below without editing this line.
        /// </summary>
        [Description("板边缘")]
        OST_EdgeSlab = -2001392,
    }
}
