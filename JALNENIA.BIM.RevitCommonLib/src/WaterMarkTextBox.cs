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

        /// <summary>
        /// 水印文字（同EmptyTextTip）。
        /// </summary>
        [DefaultValue("")]
        public string WaterMark
        {
            get { return EmptyTextTip; }
            set { EmptyTextTip = value; Invalidate(); }
        }

        /// <summary>
        /// 提示文字（同EmptyTextTip）。
        /// </summary>
        [DefaultValue("")]
        public string PromptText
        {
            get { return EmptyTextTip; }
            set { EmptyTextTip = value; Invalidate(); }
        }

        /// <summary>
        /// 水印文字的颜色（同EmptyTextTipColor）。
        /// </summary>
        public Color WaterMarkColor
        {
            get { return EmptyTextTipColor; }
            set { EmptyTextTipColor = value; }
        }

        /// <summary>
        /// 提示文字的颜色（同EmptyTextTipColor）。
        /// </summary>
        public Color PromptTextColor
        {
            get { return EmptyTextTipColor; }
            set { EmptyTextTipColor = value; }
        }

        /// <summary>
        /// 水印文字的字体；为null时用控件的字体。
        /// </summary>
        public Font WaterMarkFont { get; set; }

        /// <summary>
        /// 按字符数自动调整宽度：大于0时控件宽度容纳这么多个字符；0不调整。
        /// </summary>
        [DefaultValue(0)]
        public int AutoSizeLength
        {
            get { return autoSizeLength; }
            set
            {
                autoSizeLength = value;
                if (value > 0)
                    Width = TextRenderer.MeasureText(new string('0', value), Font).Width + 8;
            }
        }
        private int autoSizeLength;

        /// <summary>
        /// 输入框本身。
        /// </summary>
        public TextBox Field
        {
            get { return this; }
        }

        // AddFirstLine加入的候选行
        private readonly AutoCompleteStringCollection firstLines = new AutoCompleteStringCollection();

        #endregion

        #region 方法

        /// <summary>
        /// 加入一条输入候选（自动完成列表）；空或重复的不加入。
        /// </summary>
        public void AddFirstLine(string line)
        {
            if (string.IsNullOrEmpty(line) || firstLines.Contains(line))
                return;
            firstLines.Add(line);
            AutoCompleteCustomSource = firstLines;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// 重绘水印。
        /// </summary>
        public void Reset()
        {
            Invalidate();
        }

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
                    g.DrawString(emptyTextTip, WaterMarkFont ?? Font, new SolidBrush(emptyTextTipColor), 0f, 0f);
                }
            }
        }
        #endregion
    }
}
