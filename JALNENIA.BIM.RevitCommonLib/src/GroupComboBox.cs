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

        // 分组标题项：不能选中
        private readonly System.Collections.Generic.Dictionary<string, GroupComboBoxItem> groups = new System.Collections.Generic.Dictionary<string, GroupComboBoxItem>();

        /// <summary>
        /// 是否接受回车键（设计器属性）。
        /// </summary>
        public bool AcceptsReturn { get; set; }

        /// <summary>
        /// 是否接受Tab键（设计器属性）。
        /// </summary>
        public bool AcceptsTab { get; set; }

        /// <summary>
        /// 添加分组标题（粗体）；已有同名分组时不重复添加。
        /// </summary>
        public void AddGroup(string group)
        {
            if (groups.ContainsKey(group))
                return;
            var header = new GroupComboBoxItem(group, groups.Count, true);
            groups.Add(group, header);
            Items.Add(header);
        }

        /// <summary>
        /// 在分组的末尾添加一项（没有该分组时先添加分组）。
        /// </summary>
        public void AddItem(string group, object item)
        {
            AddGroup(group);
            var header = groups[group];
            var groupItem = item as GroupComboBoxItem ?? new GroupComboBoxItem(Convert.ToString(item), header.GroupIndex, false, System.Drawing.Color.Empty, item);
            groupItem.GroupIndex = header.GroupIndex;
            int index = Items.IndexOf(header) + 1;
            while (index < Items.Count && !groups.ContainsValue((GroupComboBoxItem)Items[index]))
                index++;
            Items.Insert(index, groupItem);
        }

        /// <summary>
        /// 清除所有分组和项。
        /// </summary>
        public void ClearGroup()
        {
            groups.Clear();
            Items.Clear();
        }

        /// <summary>
        /// 选中的项（分组标题不算）；设置时选中该项。
        /// </summary>
        public object Value
        {
            get { return SelectedIndex < 0 || groups.ContainsValue((GroupComboBoxItem)SelectedItem) ? null : SelectedItem; }
            set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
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
            // 选中分组标题时改选该组的第一项
            if (this.SelectedIndex > -1 && groups.ContainsValue((GroupComboBoxItem)SelectedItem) && SelectedIndex + 1 < Items.Count)
            {
                SelectedIndex = SelectedIndex + 1;
                return;
            }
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
