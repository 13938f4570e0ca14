/*
 * Pairs each tag numbering rule with the text shown for it. List builds all five pairs, and
 * ToString lets a list control show that text.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 房间标签放置规则及其显示文字
    /// </summary>
    public class FunctionRule
    {
        public FunctionRule(NumberRule rule, string displayString)
        {
            Rule = rule;
            DisplayString = displayString;
        }

        public NumberRule Rule { get; private set; }

        public string DisplayString { get; private set; }

        /// <summary>
        /// 全部规则，次序同NumberRule
        /// </summary>
        public static List<FunctionRule> List
        {
            get
            {
                // A new list is built on each read, so a caller's edits never reach later reads.
                // Entries must stay in NumberRule order, since the summary states that order.
                return new List<FunctionRule>
                {
                    new FunctionRule(NumberRule.SelectedRoomTags, "获取当前选中的房间标签"),
                    new FunctionRule(NumberRule.SelectedSpaceTags, "获取当前选中的空间标签"),
                    new FunctionRule(NumberRule.CurrentLevelSpaceTags, "获取当前楼层的空间标签"),
                    new FunctionRule(NumberRule.SpecifiedPlanSpaceTags, "获取指定平面的空间标签"),
                    new FunctionRule(NumberRule.PlacedRoomAndSpaceTags, "已摆放房间和空间标签")
                };
            }
        }

        public override string ToString()
        {
            return DisplayString;
        }
    }
}
