using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 圆弧轴网的输入数据：圆心、内外半径、与X轴的夹角、参照轴网
    /// </summary>
    public class AxisArcData
    {
        /// <summary>圆心；为空时表示新绘制</summary>
        public XYZ orientPoint;
        /// <summary>参照轴网的ElementId（文本）；为空时表示新绘制</summary>
        public string refGrid;
        public double radiusOut;
        public double radiusIn;
        public double angleToX;
        /// <summary>是否绘制辅助轴网</summary>
        public bool isDrawAidedGid;
        /// <summary>是否已绘制过轴网</summary>
        public bool hasDrawGrid;
    }

    /// <summary>
    /// 上次绘制圆弧轴网时的输入，供“恢复上次”使用
    /// </summary>
    public class LastAxisArcData
    {
    }
}
