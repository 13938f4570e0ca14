namespace JALNENIA.BIM.Util.Utility
{
    /// <summary>
    /// 拾取时状态栏的提示文字。
    /// </summary>
    public static class Prompt
    {
        /// <summary>
        /// 放置立管的起点
        /// </summary>
        public const string PIC_LAY_START = "请拾取放置点";

        /// <summary>
        /// 放置设备族，可连续拾取
        /// </summary>
        public const string PIC_FAM = "请拾取设备放置点，按Esc结束";
    }
}
