namespace JALNENIA.BIMPLAT.Core
{
    /// <summary>
    /// 全局绘图参数
    /// </summary>
    public static class GlobalPara
    {
        /// <summary>
        /// 长度单位比: metres per foot, the model's internal length unit.
        /// </summary>
        public static double LenUnitRatio = 0.3048;

        /// <summary>
        /// 当前平台（台阶）样式：DrawTJForm 的单选按钮设置
        /// </summary>
        public static JALNENIA.BIM.RevitToolBox.StepStyle DrawStepStyle = JALNENIA.BIM.RevitToolBox.StepStyle.RectSingleStep;

        /// <summary>
        /// 是否按高差动态计算台阶步数；否则按固定踏步（StepBackStep）计算
        /// </summary>
        public static bool DynamicStepUse = true;

        /// <summary>
        /// 固定踏步宽（mm）
        /// </summary>
        public static double StepBackStep = 300;

        /// <summary>
        /// 固定平台宽（mm）
        /// </summary>
        public static double StepPlatWidth = 300;
    }
}
