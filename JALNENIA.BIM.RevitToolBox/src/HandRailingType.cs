using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Document = Autodesk.Revit.DB.Document;
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 扶手类型
    /// </summary>
    public enum HandRailingType
    {
        /// <summary>
        /// 跟随轮廓
        /// </summary>
        wallShape,
        /// <summary>
        /// 顺应楼梯顶部线的形状
        /// </summary>
        railingShape
    }
  }
