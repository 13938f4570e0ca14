namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 缓存结果的窗口类型
    /// </summary>
    public enum WindowType
    {
        BatchJoin
    }
}
