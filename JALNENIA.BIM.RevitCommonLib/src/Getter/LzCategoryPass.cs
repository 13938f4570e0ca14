using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
namespace  JALNENIA.BIM.RevitCommonLib.Getter
{
    public class LzCategoryPass : LzSelectionPass
    {
    	readonly BuiltInCategory m_category;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzCategoryPass(BuiltInCategory category)
        {
            m_category = category;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzCategoryPass(BuiltInCategory category, LzSelectionPass subPass, PassLogic logic = PassLogic.Or)
            : base(subPass, logic)
        {
            m_category = category;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override bool CurrentAllow(Element element)
        {
            // Elements without a model bounding box never pass; the category is matched by
            // comparing its id with the enum value.
            return element.get_BoundingBox(null) != null && element.Category != null && element.Category.Id.IntegerValue == (int)m_category;
        }
    }
}
