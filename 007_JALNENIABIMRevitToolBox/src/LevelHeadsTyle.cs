using System.Windows;
using System.Windows.Controls;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Position of the level head symbol.
    /// </summary>
    public enum LevelHeadsTyle
    {
        /// <summary>
        /// 无轴头
        /// </summary>
        None,
        /// <summary>
        /// 中
        /// </summary>
        Center,
        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 下
        /// </summary>
        Down
    }

}
