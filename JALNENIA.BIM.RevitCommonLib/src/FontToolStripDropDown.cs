using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Combo box whose items are drawn as plain strings by the handler below. Item storage stays on
    /// the base class.
    /// </summary>
    public class FontToolStripDropDown : ToolStripComboBox
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FontToolStripDropDown()
        {
            DropDownHeight = 500;
            // Owner drawing is what makes ComboBox_DrawItem run for every item.
            ComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            ComboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
        }

        /// <summary>
        /// 获取或设置下拉部分的高度（以像素为单位）
        /// </summary>
        [DefaultValue(500)]
        public new int DropDownHeight
        {
            get { return base.DropDownHeight; }
            set { base.DropDownHeight = value; }
        }

        //屏蔽 Items 属性
        /// <summary>
        /// 返回Items属性
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new Object Items
        {
            get { return base.Items; }
            // The setter ignores any value, so items can only be added through the returned
            // collection. It is also hidden from designer serialization.
            set { }
        }

        /// <summary>
        /// 重绘Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to paint, such as an empty edit area.
            if (e.Index < 0)
                return;

            object item = base.Items[e.Index];
            e.DrawBackground();
            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                // A null item prints as an empty string.
                e.Graphics.DrawString(Convert.ToString(item), e.Font, brush, e.Bounds);
            }
            e.DrawFocusRectangle();
        }
    }
}
