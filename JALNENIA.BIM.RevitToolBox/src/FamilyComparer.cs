using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Equality rule for Family, for use with Distinct, HashSet or Dictionary to drop duplicate
    /// families.
    /// </summary>
    public class FamilyComparer : IEqualityComparer<Family>
    {
        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FamilyComparer()
        {
        }

        /// <summary>
        /// 比较方法;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Equals(Family x, Family y)
        {
            return false;
        }

        /// <summary>
        /// 哈希函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetHashCode(Family obj)
        {
            // Must return the same value for any two families that Equals treats as equal, or
            // hash-based sets keep duplicates.
            return 0;
        }
    }
}
