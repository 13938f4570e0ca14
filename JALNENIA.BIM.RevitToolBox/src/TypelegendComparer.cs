using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图例按类型 Id 比较
    /// </summary>
    public partial class TypelegendComparer : IEqualityComparer<TypeLegend>
    {
        public bool Equals(TypeLegend x, TypeLegend y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.TypeId.IntegerValue == y.TypeId.IntegerValue;
        }

        public int GetHashCode(TypeLegend obj)
        {
            return obj.TypeId.IntegerValue;
        }
    }
}
