/*
 * A borderless, topmost form placed at the given screen bounds that draws a list of text pieces.
 * It closes on a click or when its two-second timer ticks. ShowWindow must be called to supply the
 * pieces and start that timer; painting lays the pieces out one after another horizontally.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 无边框的提示窗口：在给定的屏幕区域显示几段文字，点击或两秒后关闭
    /// </summary>
    public class TipWindow : Form
    {
        /// <summary>
        /// Starts empty, so painting before ShowWindow draws nothing.
        /// </summary>
        private List<TipString> m_tips = new List<TipString>();
        private Timer m_timer = new Timer { Interval = 2000 };

        public TipWindow(Rectangle rect)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            // Manual placement lets the given Bounds decide where the window appears.
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = rect;
            this.m_timer.Tick += (s, e) => this.Close();
            this.Click += (s, e) => this.Close();
        }

        /// <summary>
        /// 显示文字：各段依次排在前一段之后
        /// </summary>
        public void ShowWindow(List<TipString> tips)
        {
            this.m_tips = tips;
            if (tips.Count > 0)
                this.BackColor = tips[0].BackColor;
            this.Show();
            this.m_timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // x accumulates the measured widths of earlier pieces. Each piece is drawn at its own
            // X plus that sum, capped at the client width.
            float x = 0;
            foreach (TipString tip in m_tips)
            {
                using (Font font = new Font(this.Font.FontFamily, tip.FontSize))
                using (Brush brush = new SolidBrush(tip.TextColor))
                {
                    // 位置超出窗口时靠在窗口的边上
                    float y = System.Math.Max(0, System.Math.Min(tip.Y, this.ClientSize.Height - font.Height));
                    // For example, a piece at X 5 after a first piece measuring 40 wide is drawn
                    // at 45.
                    e.Graphics.DrawString(tip.Text, font, brush, System.Math.Min(tip.X + x, this.ClientSize.Width), y);
                    x += e.Graphics.MeasureString(tip.Text, font).Width;
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer is disposed once the form has closed.
            this.m_timer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
