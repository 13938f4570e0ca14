namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图像按钮栏的选中
    /// </summary>
    public static class ImageListButtonSelect
    {
        /// <summary>
        /// 以当前选中的按钮为初始选择，高亮显示它
        /// </summary>
        public static void InitOldSelect(this ImageListButton button)
        {
            button.SetButtonColor(button.SelectNo);
        }
    }
}
