namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Owner-drawn combo box for GroupComboItem entries. Items of other types are not drawn, and
    /// opening the list requires every item to be a GroupComboItem.
    /// </summary>
    public class GroupCombo : ComboBox
    {
        private int leftShrink = 3;
        public GroupCombo()
            : base()
        {
            // Owner drawing makes OnDrawItem paint each item. Sorted is off so items keep their
            // insertion order.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.Sorted = false;
            this.MouseMove += new MouseEventHandler(
                GroupCombo_MouseMove);
        }
        /// <summary>
        /// Number of pixels the item text is shifted left of the item's left edge, 3 by default.
        /// </summary>
        public int LeftShrink
        {
            get { return this.leftShrink; }
            set { this.leftShrink = value; }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 stands for the edit area with nothing selected. It and out-of-range indexes
            // paint nothing.
            if (e.Index < 0 || e.Index > this.Items.Count - 1)
                return;

            GroupComboItem item = this.Items[e.Index] as GroupComboItem;
            if (item == null)
                return;

            Color newback, newfore;
            // Marked items, and every item while the box is disabled, get an inverted background.
            // Each channel becomes 255 minus its value, so white turns black.
            if (item.Mark || this.Enabled == false)
            {
                newback = Color.FromArgb(
                    255 - e.BackColor.R,
                    255 - e.BackColor.G,
                    255 - e.BackColor.B);
            }
            else
            {
                newback = e.BackColor;
            }
            // Only marked items invert the text color. Other items use their own ForeColor.
            if (item.Mark)
            {
                newfore = Color.FromArgb(
                    255 - e.ForeColor.R,
                    255 - e.ForeColor.G,
                    255 - e.ForeColor.B);
            }
            else
            {
                newfore = item.ForeColor;
            }

            e.Graphics.FillRectangle(new SolidBrush(newback), e.Bounds);
            bool drawText = false;
            System.Drawing.Font newFont = this.Font;
            if (item.DisplayText != null && item.DisplayText.Length > 0)
            {
                // With the list closed, any item with text is drawn bold. With the list open and
                // no DisplayMember, every item with text is bold. With a DisplayMember naming a
                // bool property, only items where that property is true are bold, so "Mark" makes
                // only marked items bold.
                if (this.DroppedDown == true)
                {
                    if (this.DisplayMember != null &&
                        this.DisplayMember.Length > 0)
                    {
                        PropertyDescriptor prop =
                            TypeDescriptor.GetProperties(item)[this.DisplayMember];
                        if (prop != null && prop.PropertyType == typeof(bool))
                        {
                            drawText = (bool)prop.GetValue(item);
                        }
                    }
                    else
                    {
                        drawText = true;
                    }
                    if (drawText)
                    {
                        newFont = new Font(this.Font.FontFamily, this.Font.Size,
                            FontStyle.Bold);
                    }
                }
                else
                {
                    newFont = new Font(this.Font.FontFamily, this.Font.Size,
                        FontStyle.Bold);
                }
            }
            // Centers the text vertically: a 20-pixel item with 14-pixel text is drawn 3 pixels
            // below the item top.
            Size s = e.Graphics.MeasureString(item.DisplayText, newFont).ToSize();
            e.Graphics.DrawString(item.DisplayText, newFont,
                new SolidBrush(newfore),
                e.Bounds.X - this.LeftShrink, e.Bounds.Y + e.Bounds.Height / 2 - s.Height / 2);
            if (this.Focused == true)
            {
                e.DrawFocusRectangle();
            }
            // A light gray line on each item's last pixel row separates adjacent items.
            e.Graphics.DrawLine(new Pen(Color.LightGray, 1),
                e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1, e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Y + e.Bounds.Height - 1);
        }

        /// <summary>
        /// The width estimate is text length times font size in points, so 10 characters at 9 pt
        /// give 90 pixels. The drop-down width only grows, never shrinks.
        /// </summary>
        protected override void OnDropDown(System.EventArgs e)
        {
            int maxWidth = 0;
            // Every item must be a GroupComboItem, or this loop throws.
            foreach (GroupComboItem item in this.Items)
            {
                int width = 0;
                if (item.DisplayText != null)
                    width = (int)(item.DisplayText.Length
                        * this.Font.SizeInPoints);
                if (maxWidth < width)
                    maxWidth = width;
            }

            if (this.DropDownWidth < maxWidth)
                this.DropDownWidth = maxWidth;
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // The event is raised only for a GroupComboItem. A Family, a string and an empty
            // selection are all swallowed.
            if (this.SelectedItem is Autodesk.Revit.DB.Family || this.SelectedItem is string)
                return;
            if (!(this.SelectedItem is GroupComboItem))
                return;
            base.OnSelectedIndexChanged(e);
        }
        /// <summary>
        /// 选中项所代表的对象（项的Tag）；没有选中时为null
        /// </summary>
        public object ImageComboBoxSelected
        {
            get { return (this.SelectedItem as GroupComboItem)?.Tag; }
        }

        public void SetItems(List<Autodesk.Revit.DB.Family> families, bool isNull)
        {

        }

        /// <summary>
        /// Gives the text of each member that SetByGroupList lists.
        /// </summary>
        public Func<Autodesk.Revit.DB.ElementType, string> GroupMemberFunc { get; set; }

        /// <summary>
        /// Lists the group as a marked heading item, then its members by the text of
        /// GroupMemberFunc (or their own text without it). The items are bound, so SelectedValue
        /// is the selected member itself (null for the heading).
        /// </summary>
        public void SetByGroupList<T, K>(IEnumerable<T> members, K group)
        {
            var items = new List<GroupComboItem> { new GroupComboItem(Convert.ToString(group), 0, true) };
            foreach (T member in members)
            {
                string text = GroupMemberFunc != null && member is Autodesk.Revit.DB.ElementType
                    ? GroupMemberFunc(member as Autodesk.Revit.DB.ElementType) : Convert.ToString(member);
                items.Add(new GroupComboItem(text, 1, false, this.ForeColor, member));
            }
            this.DataSource = null;
            this.DisplayMember = "DisplayText";
            this.ValueMember = "Tag";
            this.DataSource = items;
        }

        #region 分组与子项 (DesignCurtainForm)
        private ComboBox m_cmbSubItem;
        private GroupComboDataAdapter m_dataAdapter;

        /// <summary>
        /// 分组的下拉框(本框)
        /// </summary>
        public ComboBox CmbGroup { get { return this; } }

        /// <summary>
        /// 所选分组的子项下拉框, 放在本框下方
        /// </summary>
        public ComboBox CmbSubItem
        {
            get
            {
                if (m_cmbSubItem == null)
                {
                    m_cmbSubItem = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    PlaceSubItem();
                    this.ParentChanged += (sender, e) => PlaceSubItem();
                    this.LocationChanged += (sender, e) => PlaceSubItem();
                }
                return m_cmbSubItem;
            }
        }

        /// <summary>
        /// 以适配器的分组填充本框, 选择分组时以其子项填充子项框; 选中第一组
        /// </summary>
        public void SetDataAdapter(GroupComboDataAdapter dataAdapter)
        {
            m_dataAdapter = dataAdapter;
            this.Items.Clear();
            foreach (var info in dataAdapter.Infos)
            {
                this.Items.Add(info.Group);
            }
            this.SelectedIndexChanged -= FillSubItems;
            this.SelectedIndexChanged += FillSubItems;
            if (this.Items.Count > 0)
            {
                this.SelectedIndex = 0;
            }
            FillSubItems(this, System.EventArgs.Empty);
        }

        private void FillSubItems(object sender, System.EventArgs e)
        {
            var info = m_dataAdapter?.Infos.Find(i => i.Group == this.SelectedItem);
            CmbSubItem.Items.Clear();
            if (info == null)
            {
                return;
            }
            CmbSubItem.Items.AddRange(info.List.ToArray());
            if (CmbSubItem.Items.Count > 0)
            {
                CmbSubItem.SelectedIndex = 0;
            }
        }

        private void PlaceSubItem()
        {
            if (m_cmbSubItem == null)
            {
                return;
            }
            if (this.Parent != null && m_cmbSubItem.Parent != this.Parent)
            {
                this.Parent.Controls.Add(m_cmbSubItem);
            }
            m_cmbSubItem.Location = new Point(this.Left, this.Bottom + 4);
            m_cmbSubItem.Width = this.Width;
        }
        #endregion

        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// 鼠标停在框上时提示当前项的全文（项文字可能比框宽）
        /// </summary>
        private void GroupCombo_MouseMove(object sender, MouseEventArgs e)
        {
            string text = this.SelectedItem == null ? "" : this.SelectedItem.ToString();
            if (this.toolTip.GetToolTip(this) != text)
                this.toolTip.SetToolTip(this, text);
        }

    }

    public class GroupComboItem
    {
        #region FIELDS
        private System.Drawing.Color forecolor;
        private bool mark;
        private int groupindex;
        private object tag;
        private string text;
        private string displayText;
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Display text and text both start from the constructor's Text. Defaults are group index
        /// 0, no mark and a Color.Empty text color.
        /// </summary>
        public GroupComboItem() : this(null, 0, false, Color.Empty, null)
        {
        }
        public GroupComboItem(string Text) : this(Text, 0, false, Color.Empty, null)
        {
        }
        public GroupComboItem(string Text, int GroupIndex) : this(Text, GroupIndex, false,
            Color.Empty, null)
        {
        }
        public GroupComboItem(string Text, int GroupIndex, bool Mark)
            : this(Text, GroupIndex, Mark, System.Drawing.Color.Empty, null)
        {
        }
        public GroupComboItem(string Text, int GroupIndex, bool Mark,
            System.Drawing.Color ForeColor, object Tag)
        {
            this.DisplayText = this.Text = Text;
            this.GroupIndex = GroupIndex;
            this.Mark = Mark;
            this.ForeColor = ForeColor;
            this.Tag = Tag;
        }
        #endregion
        #region PROPERTIES
        public System.Drawing.Color ForeColor
        {
            get { return this.forecolor; }
            set { this.forecolor = value; }
        }
        public int GroupIndex
        {
            get { return this.groupindex; }
            set { this.groupindex = value; }
        }
        public bool Mark
        {
            get { return this.mark; }
            set { this.mark = value; }
        }
        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        /// <summary>
        /// 分组所代表元素的 Id
        /// </summary>
        public Autodesk.Revit.DB.ElementId Id { get; set; }

        /// <summary>
        /// 名称: 与 Text、DisplayText 相同
        /// </summary>
        public string Name
        {
            get { return this.Text; }
            set { this.Text = this.DisplayText = value; }
        }
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        public string DisplayText
        {
            get { return this.displayText; }
            set { this.displayText = value; }
        }
        #endregion
        /// <summary>
        /// The box shows DisplayText, which can differ from Text once either is changed.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayText;
        }
    }

    /// <summary>
    /// Owner-drawn combo box that shows an image from ImageList before the text of each
    /// ImageComboItem.
    /// </summary>
    public class ImageCombo : ComboBox
    {
        private ImageList imgs = new ImageList();
        public System.Windows.Forms.ImageList ImageList
        {
            get { return this.imgs; }
            set { this.imgs = value; }
        }
        public ImageCombo()
            : base()
        {
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.Sorted = false;
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index > this.Items.Count - 1)
                return;

            ImageComboItem item = this.Items[e.Index] as ImageComboItem;
            if (item == null)
                return;

            Color newback, newfore;
            if (item.Mark || this.Enabled == false)
            {
                newback = Color.FromArgb(
                    255 - e.BackColor.R,
                    255 - e.BackColor.G,
                    255 - e.BackColor.B);
            }
            else
            {
                newback = e.BackColor;
            }
            if (item.Mark)
            {
                newfore = Color.FromArgb(
                    255 - e.ForeColor.R,
                    255 - e.ForeColor.G,
                    255 - e.ForeColor.B);
            }
            else
            {
                newfore = item.ForeColor;
            }

            e.Graphics.FillRectangle(new SolidBrush(newback), e.Bounds);

            int imageStart = 3;
            // An index outside the image list draws no image, and the text starts 3 pixels in.
            // Otherwise the text starts at the image width plus 4, so 16-pixel images put it 20
            // pixels in.
            if (item.ImageIndex >= 0 && item.ImageIndex < this.imgs.Images.Count)
            {
                Image image = this.imgs.Images[item.ImageIndex];
                e.Graphics.DrawImage(image, e.Bounds.X + 2, e.Bounds.Y,
                    this.imgs.ImageSize.Width, this.imgs.ImageSize.Height);
                imageStart = this.imgs.ImageSize.Width + 4;
            }

            e.Graphics.DrawString(item.Text, e.Font,
                new SolidBrush(newfore),
                e.Bounds.X + imageStart, e.Bounds.Y);

            if (this.Focused == true)
            {
                e.DrawFocusRectangle();
            }
        }
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);

            // An index outside the items falls back to the font height.
            int height = (int)(e.Index < 0 || e.Index > this.Items.Count - 1
                ? this.Font.Height : e.Graphics.MeasureString(this.Items[e.Index].ToString(), this.Font).Height);
            // The height is at least the image height. An odd text height above it is rounded up
            // to even, so 15 becomes 16, while a height raised to the image height is kept as is.
            if (height < this.imgs.ImageSize.Height)
            {
                height = this.imgs.ImageSize.Height;
            }
            else if (height % 2 == 1)
            {
                height++;
            }
            e.ItemHeight = height;
            // The item width leaves 4 pixels and the width of a vertical scroll bar inside the
            // control.
            e.ItemWidth = this.Width - 4 - SystemInformation.VerticalScrollBarWidth;
        }
        protected override void OnDropDown(EventArgs e)
        {
            int maxWidth = 0;
            foreach (ImageComboItem item in this.Items)
            {
                // Uses the same estimate as GroupCombo. Every item must be an ImageComboItem with
                // non-null Text.
                int width = (int)(item.Text.Length * this.Font.SizeInPoints);
                if (maxWidth < width)
                    maxWidth = width;
            }
            if (this.DropDownWidth < maxWidth)
                this.DropDownWidth = maxWidth;
            base.OnDropDown(e);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Only a selected ImageComboItem raises the event, and an empty selection is
            // swallowed.
            if (!(this.SelectedItem is ImageComboItem))
                return;
            base.OnSelectedIndexChanged(e);
        }
    }
    public class ImageComboItem
    {
        #region FIELDS
        private System.Drawing.Color forecolor;
        private bool mark;
        private int imageindex;
        private object tag;
        private string text;
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Items default to image index 0, so they show the first image whenever the list has one.
        /// </summary>
        public ImageComboItem()
            : this(null, 0, false, Color.Empty, null, true)
        {
        }
        public ImageComboItem(string Text)
            : this(Text, 0, false, Color.Empty, null, true)
        {
        }
        public ImageComboItem(string Text, int ImageIndex)
            : this(Text, ImageIndex, false, Color.Empty, null, true)
        {
        }
        public ImageComboItem(string Text, int ImageIndex, bool Mark) :
            this(Text, ImageIndex, Mark, Color.Empty, true)
        {
        }
        public ImageComboItem(string Text, int ImageIndex,
            bool Mark, System.Drawing.Color ForeColor, bool Enable)
            : this(Text, ImageIndex, Mark, ForeColor, null, Enable)
        {
        }
        public ImageComboItem(string Text, int ImageIndex, bool Mark,
            System.Drawing.Color ForeColor, object Tag, bool Enable)
        {
            this.Text = Text;
            this.ImageIndex = ImageIndex;
            this.Mark = Mark;
            this.ForeColor = ForeColor;
            this.Tag = Tag;
        }
        #endregion
        #region PROPERTIES
        public System.Drawing.Color ForeColor
        {
            get { return this.forecolor; }
            set { this.forecolor = value; }
        }
        public int ImageIndex
        {
            get { return this.imageindex; }
            set { this.imageindex = value; }
        }
        public bool Mark
        {
            get { return this.mark; }
            set { this.mark = value; }
        }
        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        #endregion
        public override string ToString()
        {
            return this.Text;
        }
    }
}
