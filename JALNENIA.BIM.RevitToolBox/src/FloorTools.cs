using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// 楼板边线工具：边线以基准点 ptXYZ 为原点，落在 Z=0 的平面上
    /// </summary>
    public class FloorTools
    {
        /// <summary>
        /// 唯一实例
        /// </summary>
        public static readonly FloorTools ins = new FloorTools();

        /// <summary>
        /// 基准点
        /// </summary>
        public XYZ ptXYZ = XYZ.Zero;

        /// <summary>
        /// 圆弧移到以基准点为原点、Z=0 的平面上
        /// </summary>
        public Arc CreateArc(Arc arc)
        {
            return Arc.Create(Flat(arc.GetEndPoint(0)), Flat(arc.GetEndPoint(1)), Flat(arc.Evaluate(0.5, true)));
        }

        private XYZ Flat(XYZ point)
        {
            return new XYZ(point.X - ptXYZ.X, point.Y - ptXYZ.Y, 0);
        }
    }
}
