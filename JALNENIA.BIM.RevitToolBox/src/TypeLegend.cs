/*
 * Pairs a Revit type's name and ElementId with a System.Drawing color for a legend.
 * TypelegendComparer is declared as an equality comparer over TypeLegend.
 */
using System.Collections.Generic;
using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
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

        public TypeLegend(string typeName, Autodesk.Revit.DB.ElementId typeId, Color color)
        {
            m_name = typeName;
            // Only the id's integer value is stored. The TypeId getter therefore builds a new
            // ElementId on every read, equal in value to the stored one, and the setter keeps just
            // the integer of the id it is given.
            m_typeId = typeId.IntegerValue;
            m_color = color;
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName { get { return m_name; } }

        /// <summary>
        /// 类型的 Id; 可改为另一类型
        /// </summary>
        public Autodesk.Revit.DB.ElementId TypeId
        {
            get { return new Autodesk.Revit.DB.ElementId(m_typeId); }
            set { m_typeId = value.IntegerValue; }
        }

        /// <summary>
        /// 图例颜色
        /// </summary>
        public Color Color { get { return m_color; } }
    }


    //
    // Summary:
    //     TypelegendComparer
    public partial class TypelegendComparer : IEqualityComparer<TypeLegend>
    {
    }
}
