/*
 * Splits a curve into straight chords no longer than a maximum length, then shifts those chords in
 * plan toward a picked point. The second method takes the first one's chords as input and uses the
 * original curve only to measure the shift.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    public static partial class RevitTools
    {
        /// <summary>
        /// 梁分段的默认最大长度（英尺）
        /// </summary>
        public static double defaultMaxLen = 100;

        /// <summary>
        /// 曲线按不超过maxLen等分后的各段（弦线）
        /// </summary>
        public static List<Curve> GetInnerBoundSegments(Curve curve, double maxLen)
        {
            // The segment count rounds up and is at least 1. For example, a 250 ft curve with
            // maxLen 100 gives 3 chords, and a zero-length curve still gives 1.
            int count = Math.Max(1, (int)Math.Ceiling(curve.Length / maxLen));
            // Takes count + 1 points at normalized parameters 0, 1/count, … 1, so neighbouring
            // chords share their endpoints.
            List<XYZ> points = Enumerable.Range(0, count + 1).Select(i => curve.Evaluate((double)i / count, true)).ToList();
            return Enumerable.Range(0, count).Select(i => (Curve)Line.CreateBound(points[i], points[i + 1])).ToList();
        }

        /// <summary>
        /// 各段平移到用户拾取点一侧：平移量为曲线到该点的垂距，不超过maxLen
        /// </summary>
        public static List<Curve> GetBoundingPlanCurves(Curve curve, XYZ userPoint, List<Curve> innerCurves, double maxLen)
        {
            XYZ offset = userPoint - curve.Project(userPoint).XYZPoint;
            // Z is dropped so the shift stays horizontal.
            offset = new XYZ(offset.X, offset.Y, 0);
            if (offset.GetLength() > maxLen)
            {
                // A shift longer than maxLen keeps its direction but is cut to exactly maxLen.
                offset = offset.Normalize() * maxLen;
            }
            return innerCurves.Select(c => c.CreateTransformed(Transform.CreateTranslation(offset))).ToList();
        }
    }
}
