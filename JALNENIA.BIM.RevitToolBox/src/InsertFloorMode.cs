using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Document = Autodesk.Revit.DB.Document;
using Line = Autodesk.Revit.DB.Line;
using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 生成方式 
    /// </summary>
    public enum InsertFloorMode
    {
        /// <summary>
        /// 拾取点生成板
        /// </summary>
        PointToFloor,
        /// <summary>
        /// 手动绘制生成板
        /// </summary>
        UserDefinedToFloor,
        /// <summary>
        /// 始终提示选择放置方式
        /// </summary>
        AlwaysPrompt,
        /// <summary>
        /// 指定楼层标高
        /// </summary>
        SpecifiedFloorLevel,
        /// <summary>
        /// 房间面积边界
        /// </summary>
        RoomAreaBoundary
    }
}
