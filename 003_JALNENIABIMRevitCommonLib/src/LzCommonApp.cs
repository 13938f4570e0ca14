using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 插件的全局界面对象。
    /// </summary>
    public static class LzCommonApp
    {
        /// <summary>
        /// Revit主窗口的控件；主窗口不是WinForms控件时为当前活动窗体。
        /// </summary>
        public static Control uiView
        {
            get
            {
                var uiapp = Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp;
                return (uiapp == null ? null : Control.FromHandle(uiapp.MainWindowHandle)) ?? Form.ActiveForm;
            }
        }
    }
}
