namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 错误类别：必填项为空。
    /// </summary>
    public class RequiredError
    {
    }
}
