/*
 * Shows a small borderless message window. Once it is shown, the work runs on the UI thread, and
 * the window then closes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib.Commons
{
    /// <summary>
    /// 等待窗体：显示提示文字，窗体显示后在界面线程上执行任务，完成后自行关闭。
    /// </summary>
    public class WaitForm : Form
    {
        private readonly Action<WaitForm> work;

        public WaitForm(string message, Action<WaitForm> work)
        {
            this.work = work;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ControlBox = false;
            ClientSize = new Size(220, 70);
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            // The work starts from Shown, so the window is on screen before it begins.
            Shown += WaitForm_Shown;
        }

        private void WaitForm_Shown(object sender, EventArgs e)
        {
            // DoEvents lets the label paint before the work blocks the UI thread.
            Application.DoEvents();
            try
            {
                work(this);
            }
            finally
            {
                // finally closes the window even when the work throws; the exception then leaves
                // the Shown handler.
                Close();
            }
        }
    }
}
