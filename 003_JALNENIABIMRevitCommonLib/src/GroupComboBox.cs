using System;



using System.Drawing;



using System.Windows.Forms;



namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary> 
    /// Summary description for GroupComboBox.
    /// </summary>
    public class GroupComboBox : ComboBox
    {
        private int leftShrink;
        public GroupComboBox()
        {
            // Owner drawing makes OnDrawItem run for every item, so every entry in Items must be a
            // GroupComboBoxItem or the cast there throws.
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// Horizontal pixel position where item text starts; 0 unless set.
        /// </summary>
        public int LeftShrink
        {
            get { return this.leftShrink; }
            set { this.leftShrink = value; }
        }

        // Make the GroupComboBoxItems Bold.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 is the edit area with no item, which falls back to the base drawing.
            if (e.Index >= 0)
            {
                Font itemFont;
                GroupComboBoxItem TempItem = (GroupComboBoxItem)Items[e.Index];
                if (TempItem.Bold == true)
                {
                    itemFont = new Font(e.Font, FontStyle.Bold);
                }
                else itemFont = new Font(e.Font, FontStyle.Regular);

                e.DrawBackground();
                e.DrawFocusRectangle();

                // center the text vertically
                int yOffset = (e.Bounds.Height - e.Graphics.MeasureString(TempItem.Text, itemFont).ToSize().Height) / 2;


                // An empty ForeColor takes the colour the system supplies for this item state. For
                // vertical centring, an item 20 pixels high with text 14 high gives an offset of
                // 3.
                if (TempItem.ForeColor.IsEmpty)
                    e.Graphics.DrawString(TempItem.Text, itemFont, new SolidBrush(e.ForeColor), this.leftShrink, e.Bounds.Top + yOffset);
               
                else e.Graphics.DrawString(TempItem.Text, itemFont, new SolidBrush(TempItem.ForeColor), this.leftShrink, e.Bounds.Top + yOffset);

            }
            else { base.OnDrawItem(e); }
        }

        protected override void OnDropDown(EventArgs e)
        {
            // Clearing the selection before the list opens means choosing the same item again
            // still moves the index from -1 and raises SelectedIndexChanged.
            SelectedIndex = -1;
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.SelectedIndex > -1)
            {
                for (int i = 0; i < this.Items.Count ; i++)
                {
                    if (this.Items[i].Equals(SelectedItem))
                    {
                        this.SelectedIndex = i;
                    }
                }
            }
            base.OnSelectedIndexChanged(e);
        }
    }
}
