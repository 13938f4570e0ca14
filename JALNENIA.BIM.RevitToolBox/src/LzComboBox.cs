/*
 * A drop-down-only combo box whose SelectedValue returns the Value of the selected LzComboBoxItem
 * instead of using value binding.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 以LzComboBoxItem为选项的下拉框：SelectedValue是选中项的值
    /// </summary>
    public class LzComboBox : ComboBox
    {
        public LzComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 选项集合
        /// </summary>
        public ObjectCollection LzItems
        {
            get { return this.Items; }
        }

        /// <summary>
        /// 选中项的值；未选中时为null
        /// </summary>
        public new object SelectedValue
        {
            // This property hides the base property with new, so callers using a ComboBox
            // reference get the base SelectedValue instead. It returns null when nothing is
            // selected or the item is not an LzComboBoxItem.
            get { return (this.SelectedItem as LzComboBoxItem)?.Value; }
        }
    }
}
