namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 界面语言资源
    /// </summary>
    public static class ResourcesUtil
    {
        /// <summary>
        /// 当前语言的文字（中文）
        /// </summary>
        public static LanguageResource Language { get; } = new LanguageResource();
    }
}
