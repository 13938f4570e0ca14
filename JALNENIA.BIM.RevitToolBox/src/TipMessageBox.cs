/*
 * Shows a message box with a fixed title and either OK alone or OK and Cancel, and returns the
 * button the user pressed.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 提示框
    /// </summary>
    public static class TipMessageBox
    {
        /// <summary>
        /// 显示提示信息；showCancel为true时带取消按钮
        /// </summary>
        public static DialogResult Show(string message, bool showCancel)
        {
            return MessageBox.Show(message, "提示", showCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK);
        }
    }
}
