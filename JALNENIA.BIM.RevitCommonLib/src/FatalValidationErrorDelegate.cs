using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 严重验证错误（ControlValidationObject的isFatal控件出错）的处理方法。
    /// </summary>
    public delegate void FatalValidationErrorDelegate(Control control, string message);
}
