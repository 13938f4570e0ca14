using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 只能输入字母或数字（可为空）。
    /// </summary>
    public class WordNumberValidateRule : IValidateRule<string>
    {
        public bool IsValid(string value)
        {
            return (value ?? "").All(char.IsLetterOrDigit);
        }

        public string ErrorMessage
        {
            get { return "只能输入字母或数字"; }
        }
    }
}
