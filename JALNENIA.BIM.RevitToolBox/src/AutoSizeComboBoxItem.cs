namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// AutoSizeComboBox的列表项：显示文本由ToString给出
    /// </summary>
    public abstract class AutoSizeComboBoxItem
    {
        public abstract string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
