/*
 * Gathers shared numeric constants for Revit tools: unit conversion factors, degree-to-radian
 * conversion (90 × ANGLETORADIAN ≈ 1.5708), and tolerances for comparing doubles, floats,
 * coincident points and lengths.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Because these members are const, their values are compiled into calling assemblies, so
    /// changing one requires rebuilding every caller.
    /// </summary>
    public static class RevitCommonMethod
    {
        //1米=1000毫米
        public const int MMTOM = 1000;

        //角度转弧度
        public const double ANGLETORADIAN = 0.017453292519943295;

        //1英尺 = 304.8mm
        public const double INCHRATIORMM = 304.8;

        //精度的小数点位数
        public const int ACCURACYPLACE = 5;

        /// <summary>
        /// 用于double类型比较的一个精度,默认为0.0000001
        /// </summary>
        public const double PRECISION = 0.0000001;
        /// <summary>
        /// 用于单精度数据比较的一个精度,默认值0.001。
        /// </summary>
        public const float fPRECISION = 0.001F;

        //两个点所在的线段长度在该精度内 ，则认为两点是重合点
        public const double POINTPRE = 0.0001;

        //180度
        public const double PI = 180;

        //长度精度
        public const double LENGTH_PRECISION = 0.375;

        private static SelElementSet selSet;
    }
}
