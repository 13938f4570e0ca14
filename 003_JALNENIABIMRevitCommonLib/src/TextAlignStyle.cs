namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图纸文本上下对齐方式枚举类
    /// </summary>
    public enum TextAlignStyle
    {
        //
        // 摘要:
        //     无上下对齐。
        None = 0,
        //
        // 摘要:
        //     从下基线对齐。
        StartBaseLine = 1,
        //
        // 摘要:
        //     从中基线对齐。
        CenterBaseLine = 2,
        //
        // 摘要:
        //     从顶基线对齐。
        EndBaseLine = 3
    }
}
