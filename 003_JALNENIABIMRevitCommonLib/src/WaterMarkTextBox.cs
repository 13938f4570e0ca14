using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;


namespace JALNENIA.BIM.RevitCommonLib
{

    [ToolboxBitmap(typeof(TextBox))]
    public class WaterMarkTextBox : TextBox
    {
        #region 属性
        private const int WM_PAINT = 0x000F;

        private string emptyTextTip;    //控件为空时要显示的文字
        private Color emptyTextTipColor;    // 控件为空时，显示的文字的颜色

        [DefaultValue("")]
        public string EmptyTextTip
        {
            get { return emptyTextTip; }
            set { emptyTextTip = value; }
        }

        /// <summary>
        /// Matches the colour set in the constructor, so the designer does not write it out.
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        public Color EmptyTextTipColor
        {
            get { return emptyTextTipColor; }
            set { emptyTextTipColor = value; }
        }

        #endregion

        #region 方法

        public WaterMarkTextBox()
        {
            emptyTextTipColor = Color.DarkGray;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    WmPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }


        /// <summary>
        /// The normal paint runs first so the tip is drawn on top of it. The tip shows only when
        /// the box is empty, unfocused, editable and enabled.
        /// </summary>
        private void WmPaint(ref Message m)
        {
            base.WndProc(ref m);
            if ((this.Text.Length == 0) && (!String.IsNullOrEmpty(EmptyTextTip)) && (EmptyTextTip.Length > 0) && (!base.Focused) && (!ReadOnly && Enabled))
            {
                using (Graphics g = this.CreateGraphics())
                {
                    // Drawn at the top-left corner in the control's own font.
                    g.DrawString(emptyTextTip, Font, new SolidBrush(emptyTextTipColor), 0f, 0f);
                }
            }
        }
        #endregion
    }
}
