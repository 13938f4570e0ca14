using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 不显示的窗体：作为验证提示的宿主。
    /// </summary>
    public class LzBimForm : Form
    {
    }
}
