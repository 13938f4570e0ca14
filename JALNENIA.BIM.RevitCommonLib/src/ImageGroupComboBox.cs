using System;
using System.Drawing;




using System.Windows.Forms;



namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary> 
    /// Summary description for ImageGroupComboBox.
    /// </summary>
    public partial class ImageGroupComboBox : ComboBox
    {
        public ImageGroupComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer-created list. With null, items are not drawn at all.
        /// </summary>
        public ImageList ImageList
        {
            get { return this.imgs; }
            set { this.imgs = value; }
        }

        // Item drawing method.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 is the edit area and falls back to the base drawing.
            if (e.Index >= 0)
            {
                Font itemFont;
                float imageYOffset;
                float imageXOffset;

                // Get the image.
                if (imgs != null)
                {
                    // Every item must be an ImageGroupComboBoxItem, and its ImageIndex must be
                    // valid in the image list, or this lookup throws.
                    ImageGroupComboBoxItem item = (ImageGroupComboBoxItem)Items[e.Index];
                    Image itemImage = imgs.Images[item.ImageIndex];

                    e.DrawBackground();

                    // Draw the item's bounding rectangle.
                    Rectangle boundrect = Rectangle.Inflate(e.Bounds, -2, 0);
                    // Inflating by -2 horizontally insets the outline 2 pixels on the left and
                    // right and keeps the full height.
                    Pen focuspen = new Pen(Color.Black);
                    e.Graphics.DrawRectangle(focuspen, boundrect);

                    // Draw the item's image.
                    imageYOffset = (e.Bounds.Height - itemImage.Height) / 2;
                    imageXOffset = 1 / 2;
                    // An item 20 pixels high with a 16-pixel image draws the image 2 pixels below
                    // the item top.
                    e.Graphics.DrawImage(itemImage, imageXOffset, e.Bounds.Top + imageYOffset, itemImage.Width, itemImage.Height);

                    // Draw the item's text.
                    if (item.Bold == true)
                    {
                        itemFont = new Font(e.Font, FontStyle.Bold);
                    }
                    else itemFont = new Font(e.Font, FontStyle.Regular);

                    // Center the text vertically.

                    int yOffset = (e.Bounds.Height - e.Graphics.MeasureString(item.Text, itemFont).ToSize().Height) / 2;

                    //Center the text horizontally.
                    int xTextOffset = (e.Bounds.Width - e.Graphics.MeasureString(item.Text, itemFont).ToSize().Width) / 2;
                    // Text is centred in the full item width and then shifted right by the image
                    // width. An item 100 wide with text 40 wide and a 16-pixel image puts the text
                    // at 30 + 16 = 46. An empty ForeColor uses the system colour.
                    if (item.ForeColor.IsEmpty)
                        e.Graphics.DrawString(item.Text, itemFont, new SolidBrush(e.ForeColor), itemImage.Width + xTextOffset,
                        e.Bounds.Top + yOffset);
                    else e.Graphics.DrawString(item.Text, itemFont, new SolidBrush(item.ForeColor), itemImage.Width + xTextOffset,
                        e.Bounds.Top + yOffset);

                }
            }
            else { base.OnDrawItem(e); }
        }

        /// <summary>
        /// 下拉框本身。
        /// </summary>
        public ComboBox ComboBox
        {
            get { return this; }
        }

        /// <summary>
        /// 是否接受回车键（设计器属性）。
        /// </summary>
        public bool AcceptsReturn { get; set; }

        /// <summary>
        /// 是否接受Tab键（设计器属性）。
        /// </summary>
        public bool AcceptsTab { get; set; }

        /// <summary>
        /// 添加一个族类型项，显示为“族 : 类型”。
        /// </summary>
        public ImageGroupComboBoxItem AddItem(Autodesk.Revit.DB.ElementType type)
        {
            string text = string.Format("{0} : {1}", type.FamilyName, type.Name);
            var item = new ImageGroupComboBoxItem { Text = text, ProductionName = type.FamilyName, Value = new JALNENIA.BIM.Revit.Operations.ComboBoxObject(text, type) };
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// 选中第一项（没有项时不选）。
        /// </summary>
        public void FirstSelectedIndex()
        {
            SelectedIndex = Items.Count > 0 ? 0 : -1;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
        }
    }
}
