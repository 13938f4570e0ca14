using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    public class LzClassPass : LzSelectionPass
    {
    	readonly Type m_type;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzClassPass(Type type)
        {
            m_type = type;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzClassPass(Type type, LzSelectionPass subPass, PassLogic logic = PassLogic.Or)
            : base(subPass, logic)
        {
            m_type = type;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override bool CurrentAllow(Element element)
        {
            // Exact runtime type match, so subclasses of m_type do not pass; elements without a
            // model bounding box are rejected too.
            return element.get_BoundingBox(null) != null && element.GetType() == m_type;
        }
    }
}
