/*
 * Reads a control's text as a number using the current culture, giving 0 when it does not parse.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 验证过的控件文字的转换。
    /// </summary>
    public class ValidatorTransfunction
    {
        /// <summary>
        /// 控件文字转为数值；不是数字时为0。
        /// </summary>
        public double ConvertToDouble(Control control)
        {
            double value;
            return double.TryParse(control.Text, out value) ? value : 0;
        }
    }
}
