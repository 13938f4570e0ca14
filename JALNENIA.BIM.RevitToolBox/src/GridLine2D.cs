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
        /// 组成网格线的线段(与 Segments 为同一列表)
        /// </summary>
        public List<SegmentLine2D> SegmentLines { get { return Segments; } }

        /// <summary>
        /// 起点(预览平面, X 沿墙, Y 向上)
        /// </summary>
        public XYZ FirstPoint3D { get; set; }

        /// <summary>
        /// 终点(预览平面)
        /// </summary>
        public XYZ SecondPoint3D { get; set; }

        public System.Windows.Point FirstPoint2D { get; set; }

        public System.Windows.Point SecondPoint2D { get; set; }

        /// <summary>
        /// 横向与竖向的竖梃类型
        /// </summary>
        public MullionTypeInfo XMullionType { get; } = new MullionTypeInfo();
        public MullionTypeInfo YMullionType { get; } = new MullionTypeInfo();

        /// <summary>
        /// 中间一段的竖梃类型
        /// </summary>
        public MullionTypeInfo CenterSeg2dMullionType { get; } = new MullionTypeInfo();

        public int Index { get; set; }

        public int LineIndex { get; set; }

        public CurtainGrid CurtainGrid { get; set; }

        /// <summary>
        /// 是否为拖动过的网格线
        /// </summary>
        public bool IsMoveCurtainGridLine { get; set; }
    }
}
