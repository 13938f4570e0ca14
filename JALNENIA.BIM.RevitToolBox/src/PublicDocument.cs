using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib.Tool;

namespace RevitAddInUtility
{
    /// <summary>
    /// 运行中命令的公共文档
    /// </summary>
    public static class PublicDocument
    {
        /// <summary>
        /// 当前活动文档
        /// </summary>
        public static Document Document
        {
            get { return SingletonToolForAddIn.ModExFunc.SgtUiapp.ActiveUIDocument.Document; }
        }
    }
}
