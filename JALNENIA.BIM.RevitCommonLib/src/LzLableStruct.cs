namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// A value type, so copies are independent. A default instance holds null strings, zeros and
    /// false.
    /// </summary>
    public struct LzLableStruct
    {
        public string LableStart;
        public string LableEndStr;
        public int LableEndInt;

        public bool IsNum;
        public bool IsUpper;
        public string AppendStr;
        public string HostStr;
        public bool IsFirstAppend;

        public bool IsAppend;

        public int CompareInt;
        /// <summary>
        /// 起始编号的数字部分（层号）
        /// </summary>
        public int Level;
        /// <summary>
        /// 起始字母在字母表中的序号（A 为 1）
        /// </summary>
        public int Letter;
        /// <summary>
        /// 起始编号的字母部分
        /// </summary>
        public string StartPart;
    }
}
