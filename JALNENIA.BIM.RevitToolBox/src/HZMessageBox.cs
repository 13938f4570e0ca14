/*
 * Shows a message in a box with the fixed caption 提示.
 */
using System.Windows.Forms;

namespace OBLERO
{
    /// <summary>
    /// 提示信息框
    /// </summary>
    public static class HZMessageBox
    {
        public static void ShowMsg(string message)
        {
            MessageBox.Show(message, "提示");
        }
    }
}
