/*
 * Shows a modal OK message box with a fixed title and the given icon, for notices to the user.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 公共提示。
    /// </summary>
    public static class RevitCommon
    {
        /// <summary>
        /// 以给定图标弹出提示框。
        /// </summary>
        public static void AlertMessage(string message, MessageBoxIcon icon)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, icon);
        }
    }
}
