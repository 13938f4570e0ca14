namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 功能区元素类型。
    /// </summary>
    public enum RibbonItemType
    {
        /// <summary>
        /// 文本输入框。
        /// </summary>
        TextBox = 0,
        /// <summary>
        /// 下拉文本框。
        /// </summary>
        ComboBox = 1,
        /// <summary>
        /// 下拉文本框元素。
        /// </summary>
        ComboBoxMember = 2,
        /// <summary>
        /// 按钮。
        /// </summary>
        PushButton = 3,
        /// <summary>
        /// Switch按钮。
        /// </summary>
        SwitchPushButton = 4,
        /// <summary>
        /// 下拉按钮。
        /// </summary>
        PulldownButton = 5,
        /// <summary>
        /// 分割按钮。
        /// </summary>
        SplitButton = 6,
        /// <summary>
        /// Values run from 0 to 11 without gaps. ToggleButton, Stack and RadioButtonGroup take 7, 8
        /// and 9.
        /// </summary>
        ToggleButton = 7,
        Stack = 8,
        RadioButtonGroup = 9,
        /// <summary>
        /// 分隔符。
        /// </summary>
        Separator = 10,
        /// <summary>
        /// SlidOut is 11, the highest value. A new member placed at 12 leaves all existing numbers
        /// unchanged.
        /// </summary>
        SlidOut = 11
    }
}
