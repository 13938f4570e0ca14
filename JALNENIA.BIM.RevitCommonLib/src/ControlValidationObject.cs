/*
 * Holds one validation rule shared by a group of WinForms controls: the controls, optional limit
 * strings, the validation type, an optional message and whether a failure is fatal. All values are
 * set once in the constructor and can only be read afterwards.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 一组以同样方式验证的控件。
    /// </summary>
    public class ControlValidationObject
    {
        /// <param name="controls">控件</param>
        /// <param name="limits">限制（见ValidatedControlData.SetLimits），可为null</param>
        /// <param name="type">验证类型</param>
        /// <param name="warningString">提示（见ValidatedControlData.SetWarnings），可为null</param>
        /// <param name="isFatal">出错时是否引发FatalValidationErrorOccurred</param>
        public ControlValidationObject(Control[] controls, string[] limits, ValidationType type, string warningString, bool isFatal)
        {
            Controls = controls;
            Limits = limits;
            Type = type;
            WarningString = warningString;
            IsFatal = isFatal;
        }

        /// <summary>
        /// The caller's array is kept itself, not a copy, so later changes to that array show up
        /// here.
        /// </summary>
        public Control[] Controls { get; private set; }
        public string[] Limits { get; private set; }
        public ValidationType Type { get; private set; }
        public string WarningString { get; private set; }
        public bool IsFatal { get; private set; }
    }
}
