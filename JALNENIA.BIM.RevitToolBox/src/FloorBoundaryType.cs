using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Line = Autodesk.Revit.DB.Line;
using Document = Autodesk.Revit.DB.Document;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 板的边界线类型
    /// </summary>
    public enum FloorBoundaryType
    {
        /// <summary>
        /// 洞口偏内
        /// </summary>
        In,
        /// <summary>
        /// 洞口居中
        /// </summary>
        Mid,
        /// <summary>
        /// 洞口偏外
        /// </summary>
        Out,
        /// <summary>
        /// 墙内侧
        /// </summary>
        InnerWall,
        /// <summary>
        /// 墙中心
        /// </summary>
        MiddleWall,
        /// <summary>
        /// 墙外侧
        /// </summary>
        OutWall
    }
}
