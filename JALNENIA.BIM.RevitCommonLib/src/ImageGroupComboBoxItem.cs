using System;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Data holder for ImageGroupComboBox. The drawing reads ImageIndex, Text, Bold and ForeColor.
    /// It is also a hidden control: a family entry of ImageTypeLoadControl holding its type entries.
    /// </summary>
    public class ImageGroupComboBoxItem : System.Windows.Forms.Control
    {
        private Color forecolor;
        private bool mark;
        private int imageindex;
        private Object tag;
        private string text;
        private string uptext;

        public ImageGroupComboBoxItem()
        {
            // 作为控件时是族类型选择控件中不显示的族项，其子控件为该族的类型项
            Visible = false;
        }

        /// <summary>
        /// 族名（作为族项时）。
        /// </summary>
        public string ProductionName { get; set; }

        /// <summary>
        /// 项的对象（ComboBoxObject）。
        /// </summary>
        public object Value { get; set; }

        public new Color ForeColor
        {
            get { return this.forecolor; }
            set { this.forecolor = value; }
        }

        /// <summary>
        /// Index into the owner's ImageList; 0 unless set.
        /// </summary>
        public int ImageIndex
        {
            get { return this.imageindex; }
            set { this.imageindex = value; }
        }

        public bool Bold
        {
            get { return this.mark; }
            set { this.mark = value; }
        }

        public new Object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        public new string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        public string UpText
        {
            get { return this.uptext; }
            set { this.uptext = value; }
        }

        public override string ToString()
        {
            return this.text;
        }
    }
}
