/*
 * Measures an independent tag's bounding box in the view that owns it and turns it into millimetre
 * sizes, plus the box's bottom edge as a MeasurementLine. From is the only way to fill a
 * Measurement, because every setter is private.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 标记在其视图中的范围，单位毫米。
    /// </summary>
    public class Measurement
    {
        /// <summary>
        /// 水平方向的宽度（毫米）
        /// </summary>
        public double HorizontalExtent { get; private set; }

        /// <summary>
        /// 竖直方向的高度（毫米）
        /// </summary>
        public double VerticalExtent { get; private set; }

        /// <summary>
        /// 范围的底边
        /// </summary>
        public MeasurementLine BottomLine { get; private set; }

        /// <summary>
        /// 量取标记在其所在视图中的包围框。
        /// </summary>
        public static Measurement From(IndependentTag tag)
        {
            // The box is requested for the tag's owner view, so the extents are those of the tag
            // as drawn in that view.
            BoundingBoxXYZ box = tag.get_BoundingBox(tag.Document.GetElement(tag.OwnerViewId) as View);
            // Both bottom corners keep Min.Y and Min.Z, so the bottom line runs along X only and
            // its length equals HorizontalExtent.
            XYZ bottomLeft = new XYZ(box.Min.X, box.Min.Y, box.Min.Z), bottomRight = new XYZ(box.Max.X, box.Min.Y, box.Min.Z);
            // Internal feet are multiplied by 304.8 to get millimetres; for example, a box 0.1 ft
            // wide gives a HorizontalExtent of 30.48.
            return new Measurement
            {
                HorizontalExtent = (box.Max.X - box.Min.X) * 304.8,
                VerticalExtent = (box.Max.Y - box.Min.Y) * 304.8,
                BottomLine = new MeasurementLine(bottomLeft, bottomRight)
            };
        }
    }
}
