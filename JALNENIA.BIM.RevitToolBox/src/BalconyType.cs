using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GeometryMath.HRGeometry.Plants;
using Pipe = Autodesk.Revit.DB.Plumbing.Pipe;
using PipeType = Autodesk.Revit.DB.Plumbing.PipeType;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 凸出阳台类型
    /// </summary>
    public enum BalconyType
    {
        /// <summary>
        /// 选择类型
        /// </summary>
        None,
        /// <summary>
        /// 内凸阳台
        /// </summary>
        Bulgy,
        /// <summary>
        /// 凹墙阳台
        /// </summary>
        Concave,
        /// <summary>
        /// 遮阳
        /// </summary>
        Shade,
        /// <summary>
        /// 偏移
        /// </summary>
        Offset,
        /// <summary>
        /// 拾取三点画
        /// </summary>
        Draw,
        /// <summary>
        /// 预选模型线
        /// </summary>
        Path
    }
}
