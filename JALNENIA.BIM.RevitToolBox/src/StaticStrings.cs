using System.Drawing;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标高表（DrawLevel）的常量
    /// </summary>
    public static class StaticStrings
    {
        /// <summary>
        /// 标高名称列的索引
        /// </summary>
        public const int DgvLevelHeadColIndex = (int)LzDataGridViewLevel.EDataGridViewColumns.LevelHead;

        /// <summary>
        /// 标高值列的索引
        /// </summary>
        public const int DgvLevelValueColIndex = (int)LzDataGridViewLevel.EDataGridViewColumns.LevelValues;

        /// <summary>
        /// 标高表收起（只显示标高和始终两行）时的大小：此时在层高文本框中回车即翻转楼层符号
        /// </summary>
        public static readonly Size DgvSizeOfFlip = new Size(330, 70);
    }
}
