using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙预览中的一根网格线, 由其线段组成。
    /// </summary>
    public class GridLine2D
    {
        /// <summary>
        /// 组成网格线的线段
        /// </summary>
        public List<SegmentLine2D> Segments { get; set; } = new List<SegmentLine2D>();

        /// <summary>
        /// 起点(预览平面, X 沿墙, Y 向上)
        /// </summary>
        public XYZ FirstPoint3D { get; set; }

        /// <summary>
        /// 终点(预览平面)
        /// </summary>
        public XYZ SecondPoint3D { get; set; }
    }
}
