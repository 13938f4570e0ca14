using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib.Extension;


namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制楼板
    /// </summary>
    public partial class DrawFloorForm : JALNENIA.BIM.RevitCommonLib.RevitToolFormBase
    {
    }
}
