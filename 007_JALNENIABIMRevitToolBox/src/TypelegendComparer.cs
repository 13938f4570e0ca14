using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图例按类型Id比较：同一类型的图例相等
    /// </summary>
    public partial class TypelegendComparer : IEqualityComparer<TypeLegend>
    {
        public bool Equals(TypeLegend x, TypeLegend y)
        {
            return x?.TypeId == y?.TypeId;
        }

        public int GetHashCode(TypeLegend obj)
        {
            return obj.TypeId;
        }
    }
}
