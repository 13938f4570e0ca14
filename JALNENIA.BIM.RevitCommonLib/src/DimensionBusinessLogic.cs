/*
 * Holds two parameter name constants and a lookup from each to its English and Chinese interface
 * names, the English one listed first.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 标注与参数名称
    /// </summary>
    public static class DimensionBusinessLogic
    {
        /// <summary>
        /// The constant values are the bare parameter names and also serve as the dictionary keys,
        /// so changing a value changes the lookup key too.
        /// </summary>
        public const string RevitBuiltInParam_OME_RACEWAY_ASSEMBLYCODE = "OME_RACEWAY_ASSEMBLYCODE";

        public const string RevitBuiltInParam_RBS_CURVE_SLOPE_DOWN_PARAM = "RBS_CURVE_SLOPE_DOWN_PARAM";

        /// <summary>
        /// 内置参数 → 它在界面上的名称(首个为查找参数时使用的名称)
        /// </summary>
        public static readonly Dictionary<string, string[]> UPIDic = new Dictionary<string, string[]>
        {
            { RevitBuiltInParam_OME_RACEWAY_ASSEMBLYCODE, new[] { "Assembly Code", "部件代码" } },
            { RevitBuiltInParam_RBS_CURVE_SLOPE_DOWN_PARAM, new[] { "Slope", "坡度" } },
        };
    }
}
