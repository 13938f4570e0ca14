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
        EndBaseLine = 3,
        //
        // 摘要:
        //     竖线加水平线引出。
        VerticalAndLevel,
        //
        // 摘要:
        //     折线引出。
        OxbowType,
        //
        // 摘要:
        //     水平引出。
        LevelType,
        //
        // 摘要:
        //     竖直引出。
        VerticalType
    }
}
