/*
 * Holds a crease's left, middle (Position) and right XYZ points. They can be replaced only through
 * the constructor or Copy.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 折点位置：中点及左右端点
    /// </summary>
    public class CreasePoint
    {
        public CreasePoint(XYZ left, XYZ position, XYZ right)
        {
            Left = left;
            Position = position;
            Right = right;
        }

        public XYZ Left { get; private set; }

        public XYZ Position { get; private set; }

        public XYZ Right { get; private set; }

        /// <summary>
        /// 以给定的左、中、右点设置本折点位置
        /// </summary>
        public void Copy(ref XYZ left, ref XYZ center, ref XYZ right)
        {
            // The ref parameters are only read, so the caller's variables stay unchanged.
            Left = left;
            Position = center;
            Right = right;
        }
    }
}
