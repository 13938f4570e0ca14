/*
 * Loads a family type from a file path into a document.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.LzCommon
{
    /// <summary>
    /// 从界面目录加载族。
    /// </summary>
    public static class LzCommon
    {
        /// <summary>
        /// 从族文件加载给定名称的族类型，需在事务中调用。
        /// </summary>
        public static bool LoadFamilyFromInterfaceDirectory(Document doc, string familyPath, string typeName)
        {
            // The boolean from LoadFamilySymbol is passed back unchanged. The caller needs an open
            // transaction.
            return doc.LoadFamilySymbol(familyPath, typeName);
        }
    }
}
