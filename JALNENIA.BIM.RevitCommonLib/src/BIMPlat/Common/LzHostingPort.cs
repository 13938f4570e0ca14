using Autodesk.Revit.UI;

namespace JALNENIA.BIMPlat.Common
{
    /// <summary>
    /// 宿主程序（Revit）的界面入口。
    /// </summary>
    public static class LzHostingPort
    {
        /// <summary>
        /// 用 Revit 的对话框提示一条消息。
        /// </summary>
        public static void DialogShow(string message)
        {
            TaskDialog.Show("提示", message);
        }
    }
}
