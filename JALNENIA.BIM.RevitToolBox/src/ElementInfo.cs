using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using System.Windows;
using Autodesk.Revit.DB.Structure;
using ElementId = Autodesk.Revit.DB.ElementId;
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 图元信息
    /// </summary>
    public enum ElementInfo
    {
        /// <summary>
        /// 类型名称：门窗所属类型
        /// </summary>
        CategoryName,
        /// <summary>
        /// 类型名称：门窗族类型
        /// </summary>
        FamilySymbolName,
        /// <summary>
        /// 族类型名称：门窗族名称
        /// </summary>
        FamilyName
    }
}
