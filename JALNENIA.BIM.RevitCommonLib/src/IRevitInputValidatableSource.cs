using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 可加入待验证控件的对象。
    /// </summary>
    public interface IRevitInputValidatableSource
    {
        /// <summary>
        /// 加入待验证的控件，返回其规则表（替换该控件以前加入的自定义规则）。
        /// </summary>
        ValidatedControlData AddValidatedControl(Control control);
    }
}
