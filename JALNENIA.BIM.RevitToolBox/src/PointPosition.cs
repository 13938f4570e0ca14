using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Line = Autodesk.Revit.DB.Line;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 详图线方位属性
    /// </summary>
    public enum PointPosition
    {
        /// <summary>
        /// 下
        /// </summary>
        Down,
        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 左下象限
        /// </summary>
        LeftDown,
        /// <summary>
        /// 左上象限
        /// </summary>
        LeftUp,
        /// <summary>
        /// 右下象限
        /// </summary>
        RightDown,
        /// <summary>
        /// 右上象限
        /// </summary>
        RightUp,
        /// <summary>
        /// 左
        /// </summary>
        Left,
        /// <summary>
        /// 右
        /// </summary>
        Right,
    }
}
