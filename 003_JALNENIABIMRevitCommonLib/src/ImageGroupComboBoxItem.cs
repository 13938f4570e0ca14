using System;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Data holder for ImageGroupComboBox. The drawing reads ImageIndex, Text, Bold and ForeColor.
    /// </summary>
    public class ImageGroupComboBoxItem
    {
        private Color forecolor;
        private bool mark;
        private int imageindex;
        private Object tag;
        private string text;
        private string uptext;

        public ImageGroupComboBoxItem()
        { }

        public Color ForeColor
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

        public Object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        public string UpText
        {
            get { return this.uptext; }
            set { this.uptext = value; }
        }
    }
}
