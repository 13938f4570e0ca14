/*
 * Holds one grid axis as a plain value: the 2D start and end coordinates plus its label text.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    public struct RvtAxisLine
    {
        //轴线的起点和终点。
        public double startX;
        public double startY;
        public double endX;
        public double endY;
        //轴线的编号。
        public string axisLable;
    }
}
