/*
 * Builds a sub-ramp that keeps its side widths and one list of curves, with total length summed
 * from centre lines only. Centre lines and left/right edge pairs share that list, so Count and
 * Direct see both kinds in insertion order. Join and Slide only record numbers: a joined length
 * with two end slopes, and a signed running slide distance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 段落所持有的子坡道：只记录宽度、曲线、长度和坡度
    /// </summary>
    public partial class Ramp
    {
        double joinedLength;
        double startSlope;
        double endSlope;
        double slid;

        /// <summary>
        /// 子坡道构造器
        /// </summary>
        public Ramp(double leftWidth, double rightWidth)
        {
            this.leftWidth = leftWidth;
            this.rightWidth = rightWidth;
            this.curves = new List<Curve>();
            this.points = new List<XYZ>();
        }

        /// <summary>
        /// 曲线数
        /// </summary>
        public int Count
        {
            get { return curves.Count; }
        }

        /// <summary>
        /// 首条曲线的方向
        /// </summary>
        public XYZ Direct
        {
            // With no curves the direction falls back to the X axis; otherwise it is the unit
            // vector from the first curve's start to its end, a chord for arcs.
            get { return curves.Count == 0 ? XYZ.BasisX : (curves[0].GetEndPoint(1) - curves[0].GetEndPoint(0)).Normalize(); }
        }

        /// <summary>
        /// 加入一条中线
        /// </summary>
        public void Add(Curve curve)
        {
            curves.Add(curve);
            totalLength += curve.Length;
        }

        /// <summary>
        /// 加入一对左右边线
        /// </summary>
        public void Add(Curve left, Curve right)
        {
            // An edge pair adds two entries to the list but leaves totalLength unchanged.
            curves.Add(left);
            curves.Add(right);
        }

        /// <summary>
        /// 以长度和两端坡度连接
        /// </summary>
        public void Join(double length, double slopeStart, double slopeEnd)
        {
            joinedLength = length;
            startSlope = slopeStart;
            endSlope = slopeEnd;
        }

        /// <summary>
        /// 沿坡道滑动一段距离（反向时减少）
        /// </summary>
        public void Slide(double distance, bool isReverse)
        {
            // Slides accumulate: Slide(3, false) then Slide(1, true) leaves slid at 2.
            slid += isReverse ? -distance : distance;
        }
    }
}
