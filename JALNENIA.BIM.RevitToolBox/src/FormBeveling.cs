using JALNENIA.BIM.RevitCommonLib;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙倒角设置
    /// </summary>
    public partial class FormBeveling : JALNENIA.BIM.RevitCommonLib.RevitToolFormBase
    {
    }
}
