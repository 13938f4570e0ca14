using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// A copy of this struct shares the MarkElement reference, while X and Y are copied by value.
    /// </summary>
    public struct MarkRequireStruct
    {
        public double X;
        public double Y;
        public Element MarkElement;
        /// <summary>
        /// 标记是否独立（点位标记）
        /// </summary>
        public ifIndependentEnum m_IfIndependent;
        /// <summary>
        /// 标记文字
        /// </summary>
        public string m_strText;
        /// <summary>
        /// 标记对象类型名
        /// </summary>
        public string m_objectType;
        /// <summary>
        /// 标记点
        /// </summary>
        public XYZ m_XYZ;
    }
}
