namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    /// <summary>
    /// 不同规则之间的关系枚举类
    /// </summary>
    public enum PassLogic
    {
        //
        // 摘要:
        //     加法逻辑。
        Or = 0,
        //
        // 摘要:
        //     乘法逻辑。
        And = 1,
        //
        // 摘要:
        //     非逻辑：子规则命中且本身不命中。
        Not = 2
    }
}
