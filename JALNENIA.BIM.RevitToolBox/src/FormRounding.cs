using JALNENIA.BIM.RevitCommonLib;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙圆角
    /// </summary>
    public partial class FormRounding : JALNENIA.BIM.RevitCommonLib.RevitToolFormBase
    {
    }
}
