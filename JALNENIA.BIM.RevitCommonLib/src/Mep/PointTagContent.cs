using System;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// RadiatorSliceNum is 5, the same as Size | UserDef. It is not a separate bit, and
    /// HasFlag(Size) is true for it.
    /// </summary>
    [Flags]
    public enum PointTagContent
    {
        /// <summary>
        /// 不输出文字
        /// </summary>
        None = 0,
        /// <summary>
        /// 构件规格
        /// </summary>
        Size = 1,
        /// <summary>
        /// 类型名
        /// </summary>
        Name = 2,
        /// <summary>
        /// 自定义标注，如水暖栓孔的楼层
        /// </summary>
        UserDef = 4,
        /// <summary>
        /// 水暖设备的管片数量
        /// </summary>
        RadiatorSliceNum = 5,
        /// <summary>
        /// 仅族名
        /// </summary>
        FamilyNameOnly = 8,
        /// <summary>
        /// 仅类型名
        /// </summary>
        TypeNamePreOnly = 16,
        /// <summary>
        /// 给定的文字
        /// </summary>
        GivenContent = 32
    }
}
