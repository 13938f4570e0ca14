using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 房间标签的放置规则，次序与自由编号窗口的规则下拉框一致
    /// </summary>
    public enum NumberRule
    {
        /// <summary>获取当前选中的房间标签</summary>
        SelectedRoomTags,
        /// <summary>获取当前选中的空间标签</summary>
        SelectedSpaceTags,
        /// <summary>获取当前楼层的空间标签</summary>
        CurrentLevelSpaceTags,
        /// <summary>获取指定平面的空间标签</summary>
        SpecifiedPlanSpaceTags,
        /// <summary>已摆放房间和空间标签</summary>
        PlacedRoomAndSpaceTags
    }

    /// <summary>
    /// 编号预览
    /// </summary>
    public static class NumberManager
    {
        /// <summary>
        /// 预览的编号个数
        /// </summary>
        public const int PreviewCount = 5;

        /// <summary>
        /// 从起始编号起依次递增的编号，每行一个；放置规则只决定标签从哪里取，不改变编号。
        /// 起始编号不以数字结尾时只有它自己
        /// </summary>
        public static string Convert(string startNo, NumberRule rule)
        {
            // Text that does not end in digits comes back unchanged as a single line.
            RoomNumber number = NumberStringHelper.Resolve(startNo);
            if (number == null)
            {
                return startNo;
            }
            List<string> numbers = new List<string>();
            // Always five numbers: the start number followed by four increments, joined with four
            // CRLF separators for a multi-line text box. The rule is never read.
            for (int i = 0; i < PreviewCount; i++)
            {
                numbers.Add(number.No);
                number = number.Increase();
            }
            return string.Join("\r\n", numbers);
        }
    }
}
