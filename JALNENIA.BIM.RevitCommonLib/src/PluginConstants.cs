/*
 * Holds the names of the sleeve and opening families, the parameter names read or written on them,
 * and the auxiliary line length for each kind of sleeve.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 套管与开洞族的名称、参数名称和长度
    /// </summary>
    public static class PluginConstants
    {
        /// <summary>
        /// 钢板套管族(文件名不含.rfa)
        /// </summary>
        public const string MechanicalShapedPlateFamilyName = "LZ钢板套管";

        /// <summary>
        /// 开洞套管族(文件名不含.rfa)
        /// </summary>
        public const string OpenPunchFamilyName = "LZ开洞套管";

        /// <summary>
        /// 用户自定义开洞套管的族类型名称
        /// </summary>
        public const string OpenPunchTypeName = "LZ开洞套管";

        /// <summary>
        /// These strings are parameter names inside the families, so they must match those
        /// parameters exactly.
        /// </summary>
        public const string BoshingOutDiameterName = "套管直径";

        public const string BoshingOutWidthName = "套管宽度";

        public const string BoshingWidthName = "虚拟空间宽度";

        public const string BoshingDiameterName = "虚拟空间直径";

        public const string BoshingHeightName = "套管厚度";

        /// <summary>
        /// 套管管道上的参数：套管是否计入填充系统(0为否)
        /// </summary>
        public const string SleeveToFillSystem = "套管填充系统";

        /// <summary>
        /// 各类套管的穿孔辅助线长度(英尺)：刚性防水套管300mm，普通钢套管250mm，烟囱套管200mm
        /// </summary>
        public const double CoatedBushingLength = 300 / 304.8;

        /// <summary>
        /// The lengths are stored in feet: 300 mm is about 0.984 ft and 250 mm about 0.820 ft.
        /// </summary>
        public const double SleeveBushingLength = 250 / 304.8;

        /// <summary>
        /// 200 mm is about 0.656 ft.
        /// </summary>
        public const double ChimneyBushingLength = 200 / 304.8;
    }
}
