namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// None is first, so it is the default (0) for an unset field.
    /// </summary>
    public enum StepStyle
    {
        None,
        /// <summary>
        /// 矩形-单梯
        /// </summary>
        RectangleSingle,
        /// <summary>
        /// 矩形-三梯
        /// </summary>
        RectangleThree,
        /// <summary>
        /// 矩形-梯阶
        /// </summary>
        RectangleFlank,
        /// <summary>
        /// The path and freehand styles below carry no summary in this file.
        /// </summary>
        ArcStep,
        DrawStepByPath,
        ArbitraryDraw,
        /// <summary>
        /// 直线单跑、直线三跑、直角双跑、圆弧双跑、基于路径、任意平台 (DrawTJForm's radio buttons)
        /// </summary>
        RectSingleStep,
        Rect3Step,
        RectDoubleStep,
        ArcDoubleStep,
        PathStep,
        ArbitraryStep
    }
    /// <summary>
    /// None is the default (0); the other values only say whether text sits above or below the
    /// line.
    /// </summary>
    public enum TextLocality
    {
        None,
        LineUp,
        LineDown,
    }
    /// <summary>
    /// None is the default (0); the other values pick which end of the baseline the text anchors
    /// to.
    /// </summary>
    public enum TextAlignStyle
    {
        None,
        StartBaseLine,
        CenterBaseLine,
        EndBaseLine
    }
    /// <summary>
    /// Unlike the enums above it has no None, so the default (0) is Left.
    /// </summary>
    public enum VertAlineType
    {
        Left,
        Mid,
        Right,
        /// <summary>
        /// 幕墙网格的对齐: 居中、顶部、底部 (DesignCurtainForm, RevitCurtain)
        /// </summary>
        Middle,
        Top,
        Bottom
    }
}
