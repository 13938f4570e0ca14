namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 编号文字的解析
    /// </summary>
    public static class NumberStringHelper
    {
        /// <summary>
        /// 解析以数字结尾的编号；不以数字结尾时为null
        /// </summary>
        public static RoomNumber Resolve(string text)
        {
            RoomNumber number = new RoomNumber(text);
            // Every text is parsed; HasDigits alone decides the result.
            return number.HasDigits ? number : null;
        }
    }
}
