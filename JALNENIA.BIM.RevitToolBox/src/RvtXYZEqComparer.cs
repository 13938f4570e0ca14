/*
 * Compares Revit points by rounding each coordinate to 8 decimal places. For example, 1.000000001
 * and 1.000000004 both round to 1.0 and count as equal. Two points that straddle a rounding step
 * can still differ, even when they are closer than 1e-8. The methods are explicit interface
 * implementations, so they are reached only through IEqualityComparer<XYZ>, for example when an
 * instance is passed to Distinct or a Dictionary.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// XYZ精度判断器类
    /// </summary>
    public class RvtXYZEqComparer : IEqualityComparer<XYZ>
    {
        /// <summary>
        /// 实现泛型接口
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        bool IEqualityComparer<XYZ>.Equals(XYZ x, XYZ y)
        {
            // Math.Round here uses the default midpoint-to-even rule, so a value exactly halfway
            // at the ninth decimal rounds toward the even digit.
            return
                Math.Round(x.X, 8) == Math.Round(y.X, 8)
                && Math.Round(x.Y, 8) == Math.Round(y.Y, 8)
                && Math.Round(x.Z, 8) == Math.Round(y.Z, 8);
        }

        /// <summary>
        /// 按精度计算哈希值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IEqualityComparer<XYZ>.GetHashCode(XYZ obj)
        {
            // The hash uses the same rounded values as Equals, so any two points that compare
            // equal also get the same hash.
            return Math.Round(obj.X, 8).GetHashCode()
                ^ Math.Round(obj.Y, 8).GetHashCode()
                ^ Math.Round(obj.Z, 8).GetHashCode();
        }
    }
}
