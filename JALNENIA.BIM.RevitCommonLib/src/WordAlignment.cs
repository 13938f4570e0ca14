namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Begin is 0, so an unset field means an offset from zero.
    /// </summary>
    public enum WordAlignment
    {
        // 摘要:
        //     从 0 偏移到计数。
        Begin = 0,
        //
        // 摘要:
        //     从计数的一半位置开始偏移。
        Middle = 1,
        //
        // 摘要:
        //     从计数的末尾开始偏移。
        End = 2
    }
}
