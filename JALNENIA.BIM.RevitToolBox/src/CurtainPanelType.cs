using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Pairs a Revit element type with a display name. Name is stored separately and need not match
    /// the type's own name.
    /// </summary>
    public class CurtainPanelType
    {
        /// <summary>
        /// Stays null after the parameterless constructor until it is assigned.
        /// </summary>
        public ElementType ElementType; //标记为Type;
        string m_stringName;
        /// <summary>
        /// 带有标记;
        /// </summary>
        public string Name
        {
            get
            {
                return m_stringName;
            }
            set
            {
                m_stringName = value;
            }
        }

        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CurtainPanelType()
        {
        }
    }
}
