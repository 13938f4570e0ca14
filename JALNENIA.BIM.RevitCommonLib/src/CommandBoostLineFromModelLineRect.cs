using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class CommandBoostLineFromModelLine
    {
        /// <summary>
        /// 加粗的半宽（1.5 毫米，以英尺计）。
        /// </summary>
        const double HalfWidth = 1.5 / 304.8;

        /// <summary>
        /// 以线段 s→e 为中线、半宽 HalfWidth 的矩形：角点依次为 s+右、e+右、e-右、s-右；
        /// vecToRight 为沿线方向右侧（水平面内）长度为半宽的向量。
        /// </summary>
        private static void rectBoardByTwoPoints(XYZ s, XYZ e, out XYZ[] corners, out XYZ vecToRight)
        {
            vecToRight = (e - s).Normalize().CrossProduct(XYZ.BasisZ).Normalize() * HalfWidth;
            corners = new[] { s + vecToRight, e + vecToRight, e - vecToRight, s - vecToRight };
        }
    }
}
