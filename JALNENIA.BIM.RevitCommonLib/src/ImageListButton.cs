using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图标按钮
    /// </summary>    
    [DefaultEvent("Click")]
    public class ImageListButton : UserControl
    {
        private System.ComponentModel.IContainer components;        
        private System.Windows.Forms.ToolTip tips;
        int m_buttonCount;
        int m_buttonSize;
        int m_buttonDistance;
        FlatStyle m_style;
        ImageList  m_imageList;
        string [] m_tips;


        /// <summary>
        /// Holds only the buttons actually created, which can be fewer than ButtonCount; the
        /// indexer and layout use this list.
        /// </summary>
        List<ImgButton> m_buttonList;

        /// <summary>
        /// 图标按钮数目,默认4个
        /// </summary>
        [DefaultValue(4)]
        public int ButtonCount
        {
            get { return m_buttonCount; }
            set 
            {
                if(value != m_buttonCount)
                {
                    m_buttonCount = value;
                    SetButtons();
                }
            }
        }

        /// <summary>
        /// 单个按钮
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Button this[int index]
        {
            // Index must be below the number of buttons created, not ButtonCount, or the list
            // throws ArgumentOutOfRangeException.
            get { return m_buttonList[index]; }            
        }

        /// <summary>
        /// 图标距离
        /// </summary>
        [DefaultValue(0)]
        public int ButtonDistance
        {
            get { return m_buttonDistance; }
            set 
            { 
                if(m_buttonDistance!=value)
                {
                    m_buttonDistance = value;
                    SetControlSize();
                }
            }
        }

        /// <summary>
        /// 按钮图标尺寸
        /// </summary>
        [DefaultValue(32)]
        public int ButtonSize
        {
            get { return m_buttonSize; }
            set 
            {
                if (m_buttonSize != value)
                {
                    m_buttonSize = value;
                    SetControlSize();
                }
            }
        }

        /// <summary>
        /// 按钮样式
        /// </summary>
        [DefaultValue(FlatStyle.Popup)]
        public FlatStyle Style
        {
            get { return m_style; }
            set 
            {
                if (m_style != value)
                {
                    m_style = value;
                    foreach (ImgButton btn in m_buttonList)
                    {
                        // Existing buttons are restyled here; buttons created later take m_style
                        // through the ImgButton constructor.
                        btn.FlatStyle = m_style;
                    }
                }
            }
        }

        /// <summary>
        /// 按钮图象集合
        /// </summary>
        public ImageList ImageList
        {
            get { return m_imageList; }
            set 
            { 
                m_imageList = value;
                // Rebuilds every button even when the same list is assigned again.
                SetButtons();
            }
        }

        /// <summary>
        /// 按钮标签集合
        /// </summary>
        public string[] Tips
        {
            get { return m_tips; }
            set 
            { 
                m_tips = value;
                SetButtons();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageListButton()
        {
            InitializeComponent();

            // The list must exist before the setters below, since ButtonCount rebuilds it and
            // Style iterates it.
            m_buttonList = new List<ImgButton>();

            // Each setter acts only on a change from the field default, so ButtonDistance 0
            // triggers nothing.
            ButtonCount  = 4;
            ButtonDistance = 0;
            ButtonSize = 32;
            Style = FlatStyle.Popup;
            
            this.BackColor = Color.White;

            SetButtons();
        }

        /// <summary>
        /// 按钮构造
        /// </summary>
        void SetButtons()
        {
            ///清除已有的按钮并释放按钮资源
            for (int i = 0; i < m_buttonList.Count; i++)
            {
                this.Controls.Remove(m_buttonList[i]);
                m_buttonList[i].Dispose();
            }
            m_buttonList.Clear();

            for (int i = 0; i < m_buttonCount; i++)
            {
                ImgButton btn = new ImgButton(m_style, m_buttonSize, i);

                //如果按钮数大于图片数
                if (m_imageList == null || m_imageList.Images.Count <= i)
                {
                    // Stops at the first missing image, so buttons = min(ButtonCount, image
                    // count), and none without an ImageList.
                    break;
                }
                btn.Size = new Size(m_buttonSize, m_buttonSize);
                btn.Image = m_imageList.Images[i];
                // The handler highlights this button, then raises Click with the index kept in
                // Tag.
                btn.Tag = i;
                btn.Click += delegate
                {
                    SetButtonColor((int)btn.Tag);
                    if (Click != null)
                    {
                        Click(this, new ImageListButtonEventArgs((int)btn.Tag, btn));
                    }
                };
                btn.Location = new Point(m_buttonDistance + i * (m_buttonSize + m_buttonDistance), m_buttonDistance);
                this.Controls.Add(btn);
                m_buttonList.Add(btn);
            }
            int num = 0;
            if (m_tips != null)
                num = m_tips.Length > m_buttonList.Count ? m_buttonList.Count : m_tips.Length;
            for (int i = 0; i < num; i++)
            {
                this.tips.SetToolTip(m_buttonList[i], m_tips[i]);
            }
            SetControlSize();
        }

        /// <summary>
        /// 改变按钮颜色
        /// </summary>
        /// <param name="currentIndex"></param>
        public void SetButtonColor(int currentIndex)
        {
            for (int i = 0; i < m_buttonList.Count; i++)
            {
                // Any index outside the list, such as -1, clears the highlight from every button.
                if (i != currentIndex)
                {
                    m_buttonList[i].BackColor = this.BackColor;
                }
                else
                {
                    m_buttonList[i].BackColor = SELECTED_COLOR;
                }
            }
        }

        /// <summary>
        /// Follows the Windows highlight system colour rather than a fixed value.
        /// </summary>
        static readonly Color SELECTED_COLOR = System.Drawing.SystemColors.Highlight;

        /// <summary>
        /// 设置控件大小
        /// </summary>
        void SetControlSize()
        {
            int imageCount = ImageList == null ? 0 : ImageList.Images.Count;
            // Width follows the image count, not ButtonCount; e.g. size 32, distance 4, 3 images
            // gives 32*3 + 4*4 = 112 wide and 40 high.
            this.Width = ButtonSize * imageCount + ButtonDistance * (imageCount + 1);
            this.Height = ButtonSize + ButtonDistance * 2;
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        public event EventHandler<ImageListButtonEventArgs> Click;

        /// <summary>
        /// 触发单击事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClick(ImageListButtonEventArgs e)
        {
            if (this.Click != null)
                this.Click(this, e);
        }

        /// <summary>
        /// 大小改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Buttons are placed left to right with ButtonDistance margins; size 32, distance 4
            // puts them at x = 4, 40, 76.
            int startIndex = ButtonDistance;
            for (int i = 0; i < m_buttonList.Count; i++)
            {
                m_buttonList[i].Location = new Point(startIndex, ButtonDistance);
                m_buttonList[i].Refresh();
                startIndex += m_buttonSize + m_buttonDistance;
            }
        }

        /// <summary>
        /// 按钮控件类
        /// </summary>
        class ImgButton : Button
        {
            int index;

            public int Index
            {
                get { return index; }
                set { index = value; }
            }

            public ImgButton(FlatStyle style, int size, int index): base()
            {
                this.Index = index;
                this.FlatStyle = style;
                this.Size      = new Size(size, size);
                this.TextAlign = ContentAlignment.MiddleCenter;
                this.ImageAlign = ContentAlignment.MiddleCenter;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The assigned ImageList is disposed with this control, so a list shared with
                // other controls is disposed here too.
                if (m_imageList != null)
                    m_imageList.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tips = new System.Windows.Forms.ToolTip(this.components);
        }
    }

    public class ImageListButtonEventArgs : EventArgs
    {
        int index;

        public int Index
        {
            get { return index; }
            private set { index = value; }
        }

        Button innerButton;

        public Button InnerButton
        {
            get { return innerButton; }
            private set { innerButton = value; }
        }

        /// <summary>
        /// Both values are fixed at construction; handlers can read them but not change them.
        /// </summary>
        public ImageListButtonEventArgs(int index, Button button)
        {
            Index = index;
            InnerButton = button;
        }
    }
}
