/*
 * Pairs a host document with the axis along which several pipes are lined up for one combined
 * opening.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 开孔主体所在模型(链接模型实例)的数据
    /// </summary>
    public class HostLinkData
    {
        public HostLinkData(Document doc)
        {
            Document = doc;
            // Until a caller sets it, the arrangement axis is Z.
            Axis = Axis.Z;
        }

        public Document Document { get; private set; }

        /// <summary>
        /// 多根管线合并开孔时排列所沿的坐标轴
        /// </summary>
        public Axis Axis { get; set; }
    }
}
