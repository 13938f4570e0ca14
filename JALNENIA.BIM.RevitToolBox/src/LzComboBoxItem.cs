/*
 * A combo box item that pairs display text with a value. Its text is shown through ToString.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// LzComboBox的选项：显示文字与值
    /// </summary>
    public class LzComboBoxItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            // ComboBox displays the result of ToString when no DisplayMember is set.
            return this.Text;
        }
    }
}
