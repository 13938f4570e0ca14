namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 表格出图用的字符串。
    /// </summary>
    public static class LZString
    {
        public const string Common_GridTextGroupType = "表格线";
        public const string Common_GridDataGroupType = "表格数据";
        /// <summary>
        /// 量取文字宽度用的样本。
        /// </summary>
        public const string TestString1 = "测";

        /// <summary>
        /// 文字的宽度，以一个汉字的宽为 1：汉字等全角字符计 1，其他计 0.5。
        /// </summary>
        public static double CaculateLength(string text)
        {
            double length = 0;
            foreach (char c in text ?? "") length += c > 0xFF ? 1 : 0.5;
            return length;
        }
    }
}
