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
    }
}
