using System;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Plain data holder for GroupComboBox. The drawing code reads only Text, Bold and ForeColor,
    /// and GroupIndex and Tag are kept for callers.
    /// </summary>
    public class GroupComboBoxItem
    {
        private Color forecolor;
        private bool mark;
        private int groupindex;
        private object tag;
        private string text;
        public GroupComboBoxItem()
        { }

        public GroupComboBoxItem(string Text)
        {
            this.text = Text;
        }

        public GroupComboBoxItem(string Text, int GroupIndex)
        {
            this.text = Text;
            this.groupindex = GroupIndex;
        }

        public GroupComboBoxItem(string Text, int GroupIndex, bool Bold)
        {
            this.text = Text;
            this.groupindex = GroupIndex;
            this.mark = Bold;
        }

        public GroupComboBoxItem(string Text, int GroupIndex, bool Bold, Color ForeColor, Object Tag)
        {
            this.text = Text;
            this.groupindex = GroupIndex;
            this.mark = Bold;
            this.forecolor = ForeColor;
            this.tag = Tag;
        }

        /// <summary>
        /// Stays Color.Empty unless set, which makes the combo box draw the item in its own text
        /// colour.
        /// </summary>
        public Color ForeColor
        {
            get { return this.forecolor; }
            set { this.forecolor = value; }
        }

        public int GroupIndex
        {
            get { return this.groupindex; }
            set { this.groupindex = value; }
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

        /// <summary>
        /// ComboBox falls back to ToString for the text it shows, so this returns Text.
        /// </summary>
        public override string ToString()
        {
            return this.text;
        }
    }
}
