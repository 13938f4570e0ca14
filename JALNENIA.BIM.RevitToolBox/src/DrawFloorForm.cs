using System.Windows.Forms;
using Autodesk.Revit.DB;


namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制楼板
    /// </summary>
    public partial class DrawFloorForm : JALNENIA.BIM.RevitCommonLib.RevitToolFormBase
    {
    }
}
