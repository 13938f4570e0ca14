/*
 * A mutable holder of the preview's current selection, kept in public fields. TypeSelect starts as
 * None and the lists start empty. The single grid lines, segment line and panel type start null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙预览中当前选中的网格线、线段和嵌板
    /// </summary>
    public class CurtainTempSelect
    {
        public GridLineType TypeSelect = GridLineType.None;
        public double TempXValue;
        public double TempYValue;
        public GridLine2D UGridLine;
        public GridLine2D VGridLine;
        public List<GridLine2D> UGridLines = new List<GridLine2D>();
        public List<GridLine2D> VGridLines = new List<GridLine2D>();
        public List<Panel2D> TempPanels = new List<Panel2D>();
        public SegmentLine2D SegLine;
        public ElementType TempPanelType;
    }
}
