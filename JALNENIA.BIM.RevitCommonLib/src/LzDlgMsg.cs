/*
 * Shows a warning message box with an OK button.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 消息对话框。
    /// </summary>
    public class LzDlgMsg
    {
        private readonly string m_title;
        private readonly string m_message;

        public LzDlgMsg(string title, string message)
        {
            m_title = title;
            m_message = message;
        }

        public void Show()
        {
            // MessageBox takes the message before the title, the reverse of the constructor's
            // order.
            MessageBox.Show(m_message, m_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
