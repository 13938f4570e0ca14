using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// Maps Revit enum names to Chinese labels, and names to MEPSystemClassification values.
    /// </summary>
    public class LzMepHelper
    {
        #region 管道线型
        /// <summary>
        /// 风管系统类型英文转中文
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetDuctSystemTypeCH(string enumName)
        {
            // Matching is exact and case sensitive. Any unlisted name, including null, gets "未定义".
            switch (enumName)
            {
                case "ChilledWater":
                    return "冷水回水";
                case "ChilledWaterSupply"     :
                    return "冷水供水";
                case "Condensate"             :
                    return "冷凝水";
                case "HotWater"               :
                    return "热水回水";
                case "HotWaterSupply"         :
                    return "热水供水";
                case "Other"                  :
                    return "其它";
                case "OtherPipe"              :
                    return "其它管系统";
                case "PrimaryHotWater"        :
                    return "热水一次侧回水";
                case "PrimaryHotWaterSupply"  :
                    return "热水一次侧供水";
                case "RawWater"               :
                    return "生水";
                case "SanitaryDrainage"       :
                    return "卫生设备排水通气管";
                case "SpecialPipingSystem"    :
                    return "特殊管道系统";
                case "Undefined"              :
                    return "未定义";
                case "VentDrainage"           :
                    return "立管排水通气管";
                default                       :
                    return "未定义";
            }
        }
        #endregion

        #region 管道系统类型
        public static string GetPipeSystemClassicCH(string enName)
        {
            // This is the pipe classification table, with the same fallback to "未定义".
            switch (enName)
            {
                case "DomesticColdWater"  :
                    return "生活给水";
                case "DomesticHotWater"   :
                    return "生活热水";
                case "HydronicPiping"     :
                    return "水暖管";
                case "HydronicReturn"     :
                    return "水暖管一回水";
                case "HydronicSupply"     :
                    return "水暖管一供水";
                case "Other"              :
                    return "其它";
                case "OtherPipe"          :
                    return "其它管系统";
                case "RainWater"          :
                    return "雨水";
                case "Sanitary"           :
                    return "卫生设备";
                case "Vent"               :
                    return "管道通气";
                default                   :
                    return "未定义";
            }
        }
        #endregion

        #region 喷淋头系统类型
        // <summary>
        // 喷淋系统类型英文转中文
        // </summary>
        // <param name="enumName"></param>
        // <returns></returns>
        public static string GetPipeSystemTypeCH(string enumName)
        {
            // The same English key can map differently here than in GetPipeSystemClassicCH. For
            // example, "HydronicPiping" is "冷水回水" here but "水暖管" there.
            switch (enumName)
            {
                case "DomesticColdWater"     :
                    return "生活给水"        ;
                case "DomesticHotWater"      :
                    return "生活热水"        ;
                case "HydronicPiping"        :
                    return "冷水回水"        ;
                case "HydronicPipingSupply"  :
                    return "冷水供水"        ;
                case "Other"                 :
                    return "除去锅炉外的管系统";
                case "OtherPipe"             :
                    return "其它管系统"      ;
                case "Sprinkler"             :
                    return "喷水管网"        ;
                case "Undefined"             :
                    return "未定义"          ;
                default                      :
                    return "未定义"          ;
            }
        }
        #endregion

        public static MEPSystemClassification GetMEPSystemClassificationByName(string name)
        {
            // The zero member is excluded from the search. FirstOrDefault still returns the zero
            // value when nothing matches, so callers cannot tell "no match" apart from that
            // member.
            var classificationEnums =
                Enum.GetValues(typeof(MEPSystemClassification)).Cast<MEPSystemClassification>().Where(x => x != 0).
                    ToList();
            return classificationEnums.FirstOrDefault(x => x.ToString() == name);
        }
    }
}
