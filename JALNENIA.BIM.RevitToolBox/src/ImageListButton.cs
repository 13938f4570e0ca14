using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    #region 水平按钮栏

    /// <summary>
    /// 水平按钮栏
    /// </summary>
    [DefaultEvent("Click")]//默认信息源-双击
    public class ImageListButton : UserControl
    {
        #region 1 成员变量

        /// <summary>
        /// 按钮数目
        /// </summary>
        private int m_buttonCount;
        /// <summary>
        /// 按钮大小
        /// </summary>
        private int m_buttonSize = 32;
        /// <summary>
        /// 按钮样式
        /// </summary>
        private System.Windows.Forms.FlatStyle m_style;
        /// <summary>
        /// 按钮要用的图象
        /// </summary>
        private System.Windows.Forms.ImageList m_imageList;
        /// <summary>
        /// 按钮提示
        /// </summary>
        private string[] m_tips;
        /// <summary>
        /// 按钮圆角半径
        /// </summary>
        private ushort m_cornerRadius;
        /// <summary>
        /// 第一个按钮的图象在ImageList中的索引
        /// </summary>
        private int m_imageIndex;
        /// <summary>
        /// 按钮文字颜色
        /// </summary>
        private Color m_textColor;
        /// <summary>
        /// 按钮文字在按钮上的位置
        /// </summary>
        private Point m_textCoord;

        //保存了水平栏里面所有的按钮
        System.Collections.Generic.List<ImgButton> m_buttonList = new System.Collections.Generic.List<ImgButton>();
        /// <summary>
        /// Background that SetButtonColor gives the button whose Index matches. Every other button
        /// goes back to SystemColors.Control.
        /// </summary>
        static Color SELECTED_COLOR = Color.FromArgb(0xc1, 0xd2, 0xee);
        /// <summary>
        /// 选中按钮的索引，-1为没有选中
        /// </summary>
        private int m_selectNo = -1;
        #endregion

        #region 2 属性

        /// <summary>
        /// 按钮数目
        /// </summary>
        [DefaultValue(4)]
        public int ButtonCount
        {
            get { return m_buttonCount; }
            // Each setter rebuilds every button through SetButtons. Setting several properties in
            // a row rebuilds the row once per property.
            set { m_buttonCount = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮数目（同ButtonCount）
        /// </summary>
        public int ItemCount
        {
            get { return ButtonCount; }
            set { ButtonCount = value; }
        }

        /// <summary>
        /// 按钮圆角半径，0为直角
        /// </summary>
        public ushort CornerRadius
        {
            get { return m_cornerRadius; }
            set { m_cornerRadius = value; SetButtons(); }
        }

        /// <summary>
        /// 第一个按钮的图象在ImageList中的索引，后面的按钮依次取下一个
        /// </summary>
        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮文字（按钮序号）的颜色；未设置时按钮不显示文字
        /// </summary>
        public Color TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮文字（按钮序号）左上角在按钮上的位置
        /// </summary>
        public Point TextCoord
        {
            get { return m_textCoord; }
            set { m_textCoord = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮集合
        /// </summary>
        public System.Windows.Forms.Button this[int index]
        {
            // The index must be from 0 to ButtonCount - 1. It reads the list made by the last
            // rebuild, so a reference kept from an earlier rebuild is a button no longer on the
            // control.
            get { return this.m_buttonList[index]; }
        }

        /// <summary>
        /// 按钮大小
        /// </summary>
        [DefaultValue(32)]
        public int ButtonSize
        {
            get { return m_buttonSize; }
            set { m_buttonSize = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮样式
        /// </summary>
        [DefaultValue(FlatStyle.Popup)]
        public System.Windows.Forms.FlatStyle Style
        {
            get { return m_style; }
            set { m_style = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮要用的图象
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get { return m_imageList; }
            // Buttons past the last image of ImageList get no image.
            set { m_imageList = value; SetButtons(); }
        }

        /// <summary>
        /// 按钮提示
        /// </summary>
        public string[] Tips
        {
            get { return m_tips; }
            set { m_tips = value; SetButtons(); }
        }

        /// <summary>
        /// 选中按钮的索引，-1为没有选中；点击按钮即选中它，选中的按钮高亮
        /// </summary>
        [DefaultValue(-1)]
        public int SelectNo
        {
            get { return m_selectNo; }
            set { m_selectNo = value; SetButtonColor(value); }
        }

        /// <summary>
        /// 选中按钮的图象在ImageList中的名称；没有选中时为空串
        /// </summary>
        public string CheckedString
        {
            get
            {
                if (m_imageList == null || m_selectNo < 0 || m_selectNo >= m_imageList.Images.Count)
                    return "";
                return m_imageList.Images.Keys[m_selectNo];
            }
        }

        #endregion

        #region 3 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageListButton()
        {
            //
            // 必须的,设计器支持
            //
            InitializeComponent();

            m_buttonCount = 4;
            m_buttonSize = 32;
            m_style = FlatStyle.Popup;
            SetButtons();
        }
        #endregion

        #region 4 处理方法
        /// <summary>
        /// 按钮排列
        /// </summary>
        private void SetButtons()
        {
            //面板清空
            this.Controls.Clear();
            //按钮集合清空
            m_buttonList.Clear();

            // The margin is a quarter of the button size, using integer division: size 32 gives 8,
            // size 30 gives 7.
            int left = m_buttonSize / 4; //零头用
            ImgButton btn = null;
            int i;

            for (i = 0; i < m_buttonCount; i++)
            {
                // The position is stored both in Tag and in Index. The click handler unboxes Tag
                // as an int, so Tag must stay an int.
                btn = new ImgButton(m_style, m_buttonSize, i);
                //点击按钮事件
             
                    btn.Click += new EventHandler(
                        delegate(object sender, EventArgs e)
                        {
                            //引发按钮点击事件
                            ImgButton clicked = (ImgButton)sender;
                            SelectNo = clicked.Index;
                            OnClick(
                                new ImageListButtonEventArgs((int)clicked.Tag, clicked, clicked.Text));
                        }
                    );


                // Buttons go into Controls and into m_buttonList in the same order, so a list
                // index equals the position in the row.
                this.Controls.Add(btn);
                m_buttonList.Add(btn);
            }

            for (i = 0; i < m_buttonCount; i++)
            {
                btn = m_buttonList[i];

                btn.Top = left;
                // Buttons sit edge to edge with no gap. At size 32 the lefts are 8, 40, 72 and so
                // on.
                btn.Left = left + i * m_buttonSize;
                // Once a TextColor is given, a button's text is its position, drawn from TextCoord in that colour.
                btn.Text = m_textColor.IsEmpty ? "" : i.ToString();
                btn.ForeColor = m_textColor;
                btn.TextAlign = ContentAlignment.TopLeft;
                btn.Padding = new Padding(m_textCoord.X, m_textCoord.Y, 0, 0);
                if (m_cornerRadius > 0)
                    btn.Region = RoundRegion(m_buttonSize, m_cornerRadius);
                if (m_imageList != null && m_imageIndex + i < m_imageList.Images.Count)
                {
                    btn.Image = m_imageList.Images[m_imageIndex + i];
                }
                else
                {
                    btn.Image = null;
                }
                // A Tips array shorter than ButtonCount leaves the later buttons with empty
                // tooltip text.
                if (m_tips != null && m_tips.Length > i)
                    tips.SetToolTip(btn, m_tips[i]);
                else
                    tips.SetToolTip(btn, "");
            }
            //最右边和最下面的按钮还是要往左、上移动一个零头像素
            if (btn != null)
            {
                // Only the last button is pulled up and left by one margin. With ButtonCount 0,
                // btn stays null and nothing moves.
                btn.Left -= left;
                btn.Top -= left;
            }

            SetControlSize();            
            SetButtonColor(m_selectNo);
        }

        /// <summary>
        /// 边长为size、圆角半径为radius的按钮区域
        /// </summary>
        private static Region RoundRegion(int size, int radius)
        {
            int d = Math.Min(radius * 2, size);
            var path = new System.Drawing.Drawing2D.GraphicsPath();
            if (d <= 0) return new Region(path);
            path.AddArc(0, 0, d, d, 180, 90);
            path.AddArc(size - d, 0, d, d, 270, 90);
            path.AddArc(size - d, size - d, d, d, 0, 90);
            path.AddArc(0, size - d, d, d, 90, 90);
            path.CloseFigure();
            return new Region(path);
        }

        /// <summary>
        /// 取消选中，返回本控件
        /// </summary>
        public ImageListButton GenNoSelect()
        {
            SelectNo = -1;
            return this;
        }

        /// <summary>
        /// 以当前选中的按钮为初始选择，高亮显示它
        /// </summary>
        public void InitOldSelect()
        {
            SetButtonColor(SelectNo);
        }

        /// <summary>
        /// 选中第一个按钮并引发其点击事件（默认模式）
        /// </summary>
        public void DefaultCheck()
        {
            if (m_buttonList.Count == 0) return;
            SelectNo = 0;
            OnClick(new ImageListButtonEventArgs(0, m_buttonList[0], m_buttonList[0].Text));
        }

        /// <summary>
        /// 设置按钮颜色
        /// </summary>
        /// <param name="currentIndex"></param>
        public void SetButtonColor(int currentIndex)
        {
            // An index that matches no button clears the highlight from all buttons.
            foreach (var m_button in m_buttonList)
            {
                //判断并修改按钮背景色
                if (m_button.Index == currentIndex)
                {
                    m_button.BackColor = SELECTED_COLOR;
                }
                else
                    m_button.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// 计算控件大小
        /// </summary>
        private void SetControlSize()
        {
            // Height is the button size plus a margin above and below: size 32 gives 32 + 8 * 2 =
            // 48.
            this.Height =
                m_buttonSize +	//按钮大小
                (m_buttonSize / 4) //零头(上下的空余)
                * 2;
            // Width uses Height per button, not ButtonSize. Four buttons of size 32 give 48 * 4 =
            // 192, wider than the 8 + 4 * 32 the buttons cover.
            this.Width = this.Height * m_buttonCount;
        }

        /// <summary>
        /// "按钮点击" 事件的处理方法
        /// </summary>
        public delegate void ImageListButtonEventHandler(object sender, ImageListButtonEventArgs e);

        /// <summary>
        /// 自定义 "按钮点击" 事件
        /// </summary>
        public event ImageListButtonEventHandler Click;

        /// <summary>
        /// 引发用户自定义的 "按钮点击" 事件
        /// </summary>
        protected virtual void OnClick(ImageListButtonEventArgs e)
        {
            // Handlers receive ImageListButtonEventArgs with the clicked position. The event is
            // raised only when at least one handler is attached.
            if (this.Click != null) this.Click(this, e);
        }
        #endregion

        #region 5 重载

        /// <summary>
        /// 当控件大小改变
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // This repeats the placement from SetButtons but leaves images and tips untouched. It
            // assumes m_buttonList holds at least ButtonCount entries.
            for (int i = 0; i < m_buttonCount; i++)
            {
                System.Windows.Forms.Button btn = m_buttonList[i];
                int left = m_buttonSize / 4;
                btn.Top = left;
                btn.Left = left + i * m_buttonSize;
            }
            //最右边和最下面的按钮还是要往左、上移动一个零头像素
            if (m_buttonList.Count > 0)
            {
                m_buttonList[m_buttonList.Count - 1].Left -= m_buttonSize / 4;
                m_buttonList[m_buttonList.Count - 1].Top -= m_buttonSize / 4;
            }
            // Setting Height and Width here can raise SizeChanged again. The repeat stops once the
            // computed size equals the current one.
            SetControlSize();
        }

        #endregion
        #region 6 系统默认实现
        /// <summary>
        /// 清除资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_buttonList != null)
                {
                    foreach (ImgButton btn in m_buttonList)
                    {
                        btn.Click -= delegate { };
                    }
                    m_buttonList = null;
                }

            }
            catch
            {

            }

            // components owns the ToolTip, so disposing it also disposes tips.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 7 组件设计器

        /// <summary>
        /// 设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// tips is created by InitializeComponent in the constructor, so it exists before any
        /// property setter calls SetButtons.
        /// </summary>
        private ToolTip tips;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ImageListButton
            // 
            this.Name = "ImageListButton";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 水平按钮栏中的按钮
        /// </summary>
        private class ImgButton : System.Windows.Forms.Button
        {
            private int index = 0;
            public int Index
            {
                get { return index; }
                set { index = value; }
            }

            public ImgButton(System.Windows.Forms.FlatStyle style, int size, int index)
            {
                this.FlatStyle = style;
                // No border, plus press and hover colours equal to Control, keeps flat buttons
                // from changing colour by themselves. Only SetButtonColor changes the background.
                this.FlatAppearance.BorderSize = 0;
                this.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
                this.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
                this.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
                this.Size = new System.Drawing.Size(size, size);
                // Keeps the buttons out of the keyboard tab order.
                this.TabStop = false;
                this.Tag = index;
                this.Index = index;
            }
        }

        #endregion
    }
    #endregion

    #region 水平按钮事件参数

    /// <summary>
    /// 水平按钮事件参数
    /// </summary>
    public class ImageListButtonEventArgs : EventArgs
    {
        #region 1 成员变量
        private int m_index;
        private Button m_button;
        private string m_text;
        #endregion

        #region 2 属性
        /// <summary>
        /// 按钮索引
        /// </summary>
        public int Index
        {
            get
            {
                return m_index;
            }
            private set
            {
                m_index = value;
            }
        }

        /// <summary>
        /// 要返回的按钮对象
        /// </summary>
        public System.Windows.Forms.Button InnerButton
        {
            get
            {
                return m_button;
            }
            private set
            {
                m_button = value;
            }
        }

        /// <summary>
        /// 按钮的文字
        /// </summary>
        public string Text
        {
            get
            {
                return m_text;
            }
            private set
            {
                m_text = value;
            }
        }
        #endregion

        #region 3 构造函数
        /// <summary>
        /// 传入按钮索引、按钮和按钮的文字
        /// </summary>
        public ImageListButtonEventArgs(int index, System.Windows.Forms.Button button, string text)
            : this(index, button)
        {
            this.Text = text;
        }

        /// <summary>
        /// 传入按钮索引
        /// </summary>
        /// <param name="index">按钮索引</param>
        /// <param name="button">按钮</param>
        public ImageListButtonEventArgs(int index, System.Windows.Forms.Button button)
            : base()
        {
            // The setters are private, so index and button are fixed once the args are built.
            this.Index = index;
            this.InnerButton = button;
        }
        #endregion
    }
    #endregion
}
