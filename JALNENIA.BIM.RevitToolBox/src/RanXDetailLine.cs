/*
 * Holds the two end points of a detail line as read by RailingTraversal; both stay null until set.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 详图线的起点与终点
    /// </summary>
    public class RanXDetailLine
    {
        public XYZ StartPoint { get; set; }
        public XYZ EndPoint { get; set; }
    }
}
