/*
 * Turns a spatial element's boundary segments into plain curves, using default boundary options.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元边界扩展方法
    /// </summary>
    public static class ElementBoundaryExtension
    {
        /// <summary>
        /// 房间等空间图元的外边界线；其他图元没有边界，返回空列表
        /// </summary>
        public static List<Curve> GetBoundary(this Element ele)
        {
            SpatialElement spatial = ele as SpatialElement;
            if (spatial == null) return new List<Curve>();
            // Only the first loop is kept and any further loops are dropped; an element with no
            // loops gives an empty list.
            IList<IList<BoundarySegment>> loops = spatial.GetBoundarySegments(new SpatialElementBoundaryOptions());
            return loops.Count == 0 ? new List<Curve>() : loops[0].Select(seg => seg.GetCurve()).ToList();
        }
    }
}
