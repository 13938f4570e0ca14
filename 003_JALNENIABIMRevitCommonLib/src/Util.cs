using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 通用工具。
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 当前文档；没有打开的文档时为 null。
        /// </summary>
        public static Document GetCurrentDocument(ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument?.Document;
        }
    }
}
