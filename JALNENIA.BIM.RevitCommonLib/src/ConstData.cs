namespace JALNENIA.BIM.RevitCommonLib
{
    public static class ConstData
    {
        /// <summary>
        /// A compile-time constant, so other assemblies embed its text and must be rebuilt after
        /// any change.
        /// </summary>
        public const string InSessionName = "<在任务中>";
    }
}
