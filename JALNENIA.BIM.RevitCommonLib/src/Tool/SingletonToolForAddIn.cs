using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    /// <summary>
    /// 插件的全局单例工具。
    /// </summary>
    public class SingletonToolForAddIn
    {
        /// <summary>
        /// 运行中的Revit会话。
        /// </summary>
        public static class ModExFunc
        {
            /// <summary>
            /// 当前运行的UIApplication，命令执行前由RevitCommandBase设置。
            /// </summary>
            public static UIApplication SgtUiapp { get; set; }
        }
    }
}
