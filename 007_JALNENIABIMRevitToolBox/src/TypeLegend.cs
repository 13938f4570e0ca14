using System.Collections.Generic;
using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// One colour legend entry for an element type: a 10-unit swatch, 6-unit spacing, a display
    /// name and the type's integer id.
    /// </summary>
    public class TypeLegend
    {
        private const int LegendLength = 10;
        private const int LegendSpacing = 6;
        private int m_index;
        private Color m_color;
        private Region m_region;
        private string m_name;
        private PointF m_namePoint;
        private PointF m_startPoint;
        private int m_typeId;

        /// <summary>类型的整数Id</summary>
        public int TypeId => m_typeId;
    }


    //
    // Summary:
    //     TypelegendComparer
    public partial class TypelegendComparer : IEqualityComparer<TypeLegend>
    {
    }
}
