namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 一种语言的界面文字
    /// </summary>
    public class LanguageResource
    {
        /// <summary>
        /// 切分线图框视图名中的标记文字
        /// </summary>
        public string 切分线图框 { get; } = "切分线图框";
    }
}
