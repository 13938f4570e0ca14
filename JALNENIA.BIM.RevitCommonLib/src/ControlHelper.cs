/*
 * Makes a combo box owner-drawn so each item's text is painted in the colour named by that text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class ControlHelper
    {
        /// <summary>
        /// 让下拉框以各项的颜色绘制颜色名称；为null时不做任何事
        /// </summary>
        public static void SetComboxColorType(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            // OwnerDrawFixed is needed for DrawItem to fire.
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DrawItem += (s, e) =>
            {
                e.DrawBackground();
                // Index is -1 when there is no item to draw, such as an empty selection area.
                if (e.Index < 0)
                {
                    return;
                }

                var text = comboBox.Items[e.Index].ToString();
                // The item text is read as a colour name, e.g. "Red", and the brush is disposed
                // after each item.
                using (var brush = new SolidBrush(Color.FromName(text)))
                {
                    e.Graphics.DrawString(text, e.Font, brush, e.Bounds);
                }
            };
        }
    }
}
