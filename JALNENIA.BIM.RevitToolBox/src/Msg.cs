using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 提示消息框
    /// </summary>
    public static class Msg
    {
        public static void Alert(string message)
        {
            // Modal: blocks until dismissed. The caption is always "提示".
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
