namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 窗口结果缓存的键：窗口类型和事务ID
    /// </summary>
    public struct WindowKey
    {
        public WindowType windowType;

        public int traId;
    }
}
