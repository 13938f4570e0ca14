/*
 * Plain data for one piece of tip text: its text, colours, font size and position. It carries no
 * logic of its own.
 */
using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 提示窗口（TipWindow）中的一段文字
    /// </summary>
    public class TipString
    {
        public string Text { get; set; }

        public Color TextColor { get; set; }

        public Color BackColor { get; set; }

        public float FontSize { get; set; }

        /// <summary>
        /// 文字在窗口中的位置
        /// </summary>
        public int X { get; set; }

        public int Y { get; set; }
    }
}
