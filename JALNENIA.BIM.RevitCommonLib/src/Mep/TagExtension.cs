/*
 * Tagging helpers: one builds a display title from a family instance's symbol, the other switches
 * a tag to a given tag family type.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 标记用到的构件扩展方法。
    /// </summary>
    public static class TagExtension
    {
        /// <summary>
        /// 构件的标题：“族名: 类型名”。
        /// </summary>
        public static string GetTitle(this FamilyInstance instance)
        {
            // A family named Pipe with type Standard gives the title "Pipe: Standard".
            return instance.Symbol.FamilyName + ": " + instance.Symbol.Name;
        }

        /// <summary>
        /// 把标记改用给定的标记族类型，需在事务中调用。
        /// </summary>
        public static void Load_Family(this IndependentTag tag, Document doc, FamilySymbol symbol, BuiltInCategory category)
        {
            // Only symbol.Id is used. Changing the type modifies the document, so a transaction
            // must already be open.
            tag.ChangeTypeId(symbol.Id);
        }
    }
}
