/*
 * Validates Windows Forms control input and shows the results through an ErrorProvider, optionally
 * flashing a red border around the control. Each control gets one entry, created the first time
 * any method names it. Creating the entry also hooks the control's Validating event, so leaving
 * the control re-runs Check on it. Check merges the entry's rule error with any manual error for
 * that control, shows the result, raises FatalValidationErrorOccurred for fatal entries and
 * reports whether the control is clear. ValidateAll checks every entry and also fails while manual
 * errors or errors not tied to a control remain; Reset clears those and the shown errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;
using Control = System.Windows.Forms.Control;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 控件输入验证：空、非数字或超出范围的输入是错误，错误用ErrorProvider显示在控件上，并可闪烁控件边框。
    /// IsValid/ValidateAll返回是否全部合法。
    /// </summary>
    public class ControlValidator : Component, IRevitInputValidatableSource
    {
        /// <summary>
        /// This provider is static and shared by all instances, so OnEmptyValidate can run without
        /// a validator.
        /// </summary>
        private static readonly ErrorProvider s_emptyErrorProvider = new ErrorProvider();

        private ErrorProvider _errorProvider;
        /// <summary>
        /// It starts as an empty array so GetError always receives a non-null rule set. Only the
        /// rules constructor replaces it, and that constructor turns null into an empty array.
        /// </summary>
        private readonly IValidateRule<string>[] _rules = new IValidateRule<string>[0];
        /// <summary>
        /// Holds one entry per control, matched by reference in Entry. ValidateAll checks the
        /// entries in the order they were added.
        /// </summary>
        private readonly List<ValidatedControlData> _entries = new List<ValidatedControlData>();
        /// <summary>
        /// Manual errors keyed by control. A second Add for the same control overwrites the
        /// message, and an entry stays until RemoveControlError or Reset removes it.
        /// </summary>
        private readonly Dictionary<Control, string> _controlErrors = new Dictionary<Control, string>();
        /// <summary>
        /// These errors are never shown. They only make HasError and ValidateAll report failure.
        /// </summary>
        private readonly List<Tuple<string, Type>> _otherErrors = new List<Tuple<string, Type>>();
        private readonly UIDocument _uidoc;
        private readonly Func<Element, bool> _elementRule;

        public ControlValidator()
        {
        }

        public ControlValidator(IContainer container)
        {
            container.Add(this);
            // The provider is created in the same container, so it shares that container's
            // lifetime.
            _errorProvider = new ErrorProvider(container);
        }

        public ControlValidator(ErrorProvider errorProvider)
        {
            _errorProvider = errorProvider;
        }

        public ControlValidator(ErrorProvider errorProvider, IValidateRule<string>[] rules)
        {
            _errorProvider = errorProvider;
            _rules = rules ?? new IValidateRule<string>[0];
        }

        public ControlValidator(ContainerControl owner)
        {
            _errorProvider = new ErrorProvider(owner);
        }

        /// <param name="owner">错误提示的宿主</param>
        /// <param name="showBorderFlash">出错时是否闪烁边框</param>
        public ControlValidator(LzBimForm owner, bool showBorderFlash)
        {
            _errorProvider = new ErrorProvider(owner);
            ShowBorderFlash = showBorderFlash;
        }

        public ControlValidator(ControlValidationObject validationObject)
        {
            foreach (var control in validationObject.Controls)
            {
                var data = Entry(control);
                // Only ValidationType.TextType makes the controls required. The ErrorProvider is
                // created lazily on first use.
                data.Required = validationObject.Type == ValidationType.TextType;
                data.IsFatal = validationObject.IsFatal;
                data.SetLimits(validationObject.Limits);
                if (validationObject.WarningString != null)
                    data.SetWarnings(validationObject.WarningString);
            }
        }

        /// <summary>
        /// 验证Revit中选取的图元：elementRule判断图元是否可选。
        /// </summary>
        public ControlValidator(UIDocument uidoc, Func<Element, bool> elementRule)
        {
            _uidoc = uidoc;
            _elementRule = elementRule;
        }

        /// <summary>
        /// 严重错误（isFatal的控件出错）时引发。
        /// </summary>
        public event FatalValidationErrorDelegate FatalValidationErrorOccurred;

        /// <summary>
        /// The border is drawn once every two timer ticks, so the default of 3 gives 6 ticks.
        /// </summary>
        public int BlinkCount { get; set; } = 3;

        /// <summary>
        /// 边框闪烁的间隔（单位20毫秒）。
        /// </summary>
        public int BlinkInterval { get; set; } = 5;

        public BorderFlashTypeEnum BorderFlashType { get; set; } = BorderFlashTypeEnum.Single;

        public Color HighlightForeColor { get; set; } = Color.White;

        /// <summary>
        /// 出错控件保持高亮的时间（毫秒）。
        /// </summary>
        public int HighlightInterval { get; set; } = 1000;

        public bool ShowBorderFlash { get; set; }

        /// <summary>
        /// 显示错误的ErrorProvider。
        /// </summary>
        public ErrorProvider ErrorProvider
        {
            // Any constructor that received no provider gets one without an owner here, on first
            // access.
            get { return _errorProvider ?? (_errorProvider = new ErrorProvider()); }
        }

        public ValidatorTransfunction xsccls_ValidatorTransfunction { get; } = new ValidatorTransfunction();

        /// <summary>
        /// 当前是否有错误（不显示，只检查）。
        /// </summary>
        public bool HasError
        {
            // Checks errors without showing them. Any stops at the first entry that has an error.
            get { return _otherErrors.Count > 0 || _controlErrors.Count > 0 || _entries.Any(d => d.GetError(_rules) != null); }
        }

        public ValidatedControlData AddValidatedControl(Control control)
        {
            var data = Entry(control);
            // An existing entry is reused, so its Required flag, limits and warnings carry over,
            // and only ClearCustomRules runs on it.
            data.ClearCustomRules();
            return data;
        }

        /// <summary>
        /// 加入必填的输入框：离开时验证。
        /// </summary>
        public void AddTextBox(TextBox textBox)
        {
            Entry(textBox).Required = true;
        }

        /// <summary>
        /// 加入控件文字的规则：离开时验证。
        /// </summary>
        public void SetValidator(Control control, Func<string, bool> isValid, string message)
        {
            Entry(control).AddRule(isValid, message);
        }

        public void SetLimit(Control control, string[] limits)
        {
            Entry(control).SetLimits(limits);
        }

        public void SetLimitWarningString(Control control, string warnings)
        {
            Entry(control).SetWarnings(warnings);
        }

        /// <summary>
        /// 给控件加上错误。
        /// </summary>
        public void Add(Control control, ControlValidationLevel level, string message)
        {
            _controlErrors[control] = message;
            // Passing true shows the message even when the control is not focused.
            Show(control, message, true);
        }

        /// <summary>
        /// 记下控件有错误（错误提示已显示时沿用）。
        /// </summary>
        public void AddControlError(Control control)
        {
            string shown = ErrorProvider.GetError(control);
            // Keeps the message that is already on screen, and otherwise uses a default text.
            Add(control, ControlValidationLevel.Error, string.IsNullOrEmpty(shown) ? "输入有误" : shown);
        }

        /// <summary>
        /// 去掉控件的错误及其显示（输入改正后）。
        /// </summary>
        public void RemoveControlError(Control control)
        {
            _controlErrors.Remove(control);
            // Only the manual error goes away. A rule error comes back on the next check.
            ErrorProvider.SetError(control, "");
        }

        /// <summary>
        /// 记下一个不属于控件的错误。
        /// </summary>
        public void AddControlError(string message, Type errorType)
        {
            _otherErrors.Add(Tuple.Create(message, errorType));
        }

        /// <summary>
        /// 清除所有错误及其显示。
        /// </summary>
        public void Reset()
        {
            // Entries and their rules are kept, so a later check can show rule errors again.
            foreach (var control in _controlErrors.Keys.Concat(_entries.Select(d => d.Control)))
                ErrorProvider.SetError(control, "");
            _controlErrors.Clear();
            _otherErrors.Clear();
        }

        /// <summary>
        /// 验证一个控件并显示结果。
        /// </summary>
        public bool IsValid(Control control)
        {
            return Check(Entry(control));
        }

        /// <summary>
        /// 验证多个控件并显示结果（全部验证）。
        /// </summary>
        public bool IsValidAll(params Control[] controls)
        {
            // ToList forces every control to be checked before All runs. If the first of three
            // controls fails, the other two are still validated and show their errors.
            return controls.Select(IsValid).ToList().All(ok => ok);
        }

        /// <summary>
        /// 验证全部控件并显示结果。
        /// </summary>
        public bool ValidateAll()
        {
            // The first ToList takes a snapshot, so an event handler that adds an entry during
            // Check cannot break the enumeration. The second ToList makes every entry show its
            // result.
            bool ok = _entries.ToList().Select(Check).ToList().All(v => v);
            // Manual errors and non-control errors make this fail even when every rule check
            // passes.
            return ok && _controlErrors.Count == 0 && _otherErrors.Count == 0;
        }

        public bool ValidAll()
        {
            return ValidateAll();
        }

        public bool Validate()
        {
            return ValidateAll();
        }

        public bool RevitPerformValidation()
        {
            return ValidateAll();
        }

        /// <summary>
        /// Validating处理方法：文字为空时在控件上显示“不能为空”并保持焦点。
        /// </summary>
        public static void OnEmptyValidate(object sender, CancelEventArgs e)
        {
            var control = sender as Control;
            if (control == null)
                return;
            // Text that is only whitespace counts as empty.
            bool empty = (control.Text ?? "").Trim().Length == 0;
            s_emptyErrorProvider.SetError(control, empty ? "不能为空" : "");
            // Cancelling the event keeps focus on the control until it has text.
            e.Cancel = empty;
        }

        private ValidatedControlData Entry(Control control)
        {
            var data = _entries.FirstOrDefault(d => d.Control == control);
            if (data == null)
            {
                data = new ValidatedControlData(control);
                _entries.Add(data);
                // The handler captures this entry and is never removed. Because the entry is
                // created only once per control, the handler is hooked only once, and its result
                // is discarded.
                control.Validating += (sender, e) => Check(data);
            }
            return data;
        }

        private bool Check(ValidatedControlData data)
        {
            string error = data.GetError(_rules);
            string manual;
            // A rule error takes precedence, and the manual message is used only when no rule
            // fails.
            if (error == null && _controlErrors.TryGetValue(data.Control, out manual))
                error = manual;
            // With NoFocusNoWarning set, the error is shown only while the control has focus;
            // otherwise the display is cleared. An empty message also clears it.
            Show(data.Control, error ?? "", !data.NoFocusNoWarning || data.Control.Focused);
            // The event is raised only when it has subscribers, and it receives the control and
            // the message.
            if (error != null && data.IsFatal && FatalValidationErrorOccurred != null)
                FatalValidationErrorOccurred(data.Control, error);
            return error == null;
        }

        private void Show(Control control, string message, bool visible)
        {
            ErrorProvider.SetError(control, visible ? message : "");
            // A flash starts only for a visible, non-empty message.
            if (visible && message != "" && ShowBorderFlash)
                Flash(control);
        }

        // 闪烁控件边框，并在HighlightInterval内用高亮色显示控件
        private void Flash(Control control)
        {
            Control parent = control.Parent;
            // The border is drawn on the parent's surface, and the timer changes the control's
            // colours, so both the parent and a created handle are needed.
            if (parent == null || !control.IsHandleCreated)
                return;
            Color fore = control.ForeColor, back = control.BackColor;
            control.ForeColor = HighlightForeColor;
            control.BackColor = Color.Red;
            // Even ticks draw the border and odd ticks erase it by invalidating that area.
            int ticks = 0, total = BlinkCount * 2;
            // BlinkInterval is counted in 20 ms steps with a minimum of one step. The default of 5
            // gives 100 ms.
            var timer = new Timer { Interval = Math.Max(1, BlinkInterval) * 20 };
            DateTime start = DateTime.Now;
            timer.Tick += (sender, e) =>
            {
                // The original colours return once HighlightInterval has passed, but only while
                // the background is still the red set above.
                if ((DateTime.Now - start).TotalMilliseconds >= HighlightInterval && control.BackColor == Color.Red)
                {
                    control.ForeColor = fore;
                    control.BackColor = back;
                }
                Rectangle rect = control.Bounds;
                // The border sits outside the control's bounds: 4 units out for DoubleArrow and 2
                // for the other types.
                rect.Inflate(BorderFlashType == BorderFlashTypeEnum.DoubleArrow ? 4 : 2, BorderFlashType == BorderFlashTypeEnum.DoubleArrow ? 4 : 2);
                if (ticks % 2 == 0 && !parent.IsDisposed)
                {
                    using (Graphics g = parent.CreateGraphics())
                    {
                        ControlPaint.DrawBorder(g, rect, Color.Red, ButtonBorderStyle.Solid);
                        if (BorderFlashType == BorderFlashTypeEnum.DoubleArrow)
                            ControlPaint.DrawBorder(g, Rectangle.Inflate(rect, -2, -2), Color.Red, ButtonBorderStyle.Solid);
                    }
                }
                else if (!parent.IsDisposed)
                    parent.Invalidate(rect);
                // The timer stops only when both the tick count and HighlightInterval are reached.
                // With the defaults, 6 ticks at 100 ms take 600 ms, so blinking continues until
                // about 1000 ms have passed.
                if (++ticks >= total && (DateTime.Now - start).TotalMilliseconds >= HighlightInterval)
                {
                    control.ForeColor = fore;
                    control.BackColor = back;
                    timer.Dispose();
                }
            };
            timer.Start();
        }
    }
}
