/*
 * Keeps one control's validation settings: required flags, numeric limits parsed from text, custom
 * warning texts, text rules and pre-evaluated rules. GetError checks them in a fixed order and
 * returns the first message found, or null when the text passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 一个待验证控件及其规则。
    /// </summary>
    public class ValidatedControlData
    {
        /// <summary>
        /// Text rules pair a predicate on the control text with its message and are checked in the
        /// order they were added.
        /// </summary>
        private readonly List<Tuple<Func<string, bool>, string>> _rules = new List<Tuple<Func<string, bool>, string>>();
        private readonly List<Tuple<bool, int, string>> _customRules = new List<Tuple<bool, int, string>>();
        private string[] _warnings = new string[0];
        private bool _conditionalRequired;
        private bool _numeric;
        private bool _integer;
        private double? _min;
        private double? _max;

        internal ValidatedControlData(Control control)
        {
            Control = control;
        }

        public Control Control { get; private set; }

        /// <summary>
        /// 必填：文字为空是错误。
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// 出错时是否引发FatalValidationErrorOccurred。
        /// </summary>
        public bool IsFatal { get; set; }

        /// <summary>
        /// 不在焦点上时不显示错误（仍算作错误）。
        /// </summary>
        public bool NoFocusNoWarning { get; private set; }

        /// <summary>
        /// 加入一条已求值的规则：ok为false时以message为错误；级别小的先报告。
        /// </summary>
        public void AddCustomRule(bool ok, int level, string message)
        {
            _customRules.Add(Tuple.Create(ok, level, message));
        }

        internal void ClearCustomRules()
        {
            _customRules.Clear();
        }

        /// <summary>
        /// 加入一条对控件文字的规则。
        /// </summary>
        public void AddRule(Func<string, bool> isValid, string message)
        {
            _rules.Add(Tuple.Create(isValid, message));
        }

        /// <summary>
        /// 限制："empty"必填；"conditional_empty"控件可用时必填；"nofocus_no_warning"不在焦点上时不显示；
        /// "number"须为数字；"integer"须为整数；"min:值"、"max:值"数值范围（含数字要求）。
        /// </summary>
        public void SetLimits(IEnumerable<string> limits)
        {
            foreach (var limit in limits ?? new string[0])
            {
                double value;
                string[] parts = limit.Split(':');
                if (limit == "empty") Required = true;
                else if (limit == "conditional_empty") _conditionalRequired = true;
                else if (limit == "nofocus_no_warning") NoFocusNoWarning = true;
                else if (limit == "number") _numeric = true;
                else if (limit == "integer") _numeric = _integer = true;
                else if (parts.Length == 2 && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    _numeric = true;
                    // An entry such as min:5 parses to name min and value 5. Any name:number entry
                    // turns on the numeric check, but only min and max set a bound.
                    if (parts[0] == "min") _min = value;
                    else if (parts[0] == "max") _max = value;
                }
            }
        }

        /// <summary>
        /// 提示，以分号分隔：超出范围;不是数字;为空。"***"或缺项用默认提示。
        /// </summary>
        public void SetWarnings(string warnings)
        {
            // Index 0 replaces the range message, 1 the not-a-number message and 2 the empty
            // message; e.g. "***;请输入数字" keeps the defaults for 0 and 2.
            _warnings = (warnings ?? "").Split(';');
        }

        private string Warning(int index, string defaultText)
        {
            return index < _warnings.Length && _warnings[index] != "***" && _warnings[index] != "" ? _warnings[index] : defaultText;
        }

        /// <summary>
        /// 控件当前的错误；没有时为null。
        /// </summary>
        internal string GetError(IEnumerable<IValidateRule<string>> globalRules)
        {
            string text = Control.Text ?? "";
            if (text.Trim().Length == 0)
            {
                // Blank text fails only when it is required outright, or conditionally required
                // while the control is enabled. Otherwise the number and global checks are
                // skipped, but the rules below still run.
                if (Required || (_conditionalRequired && Control.Enabled))
                    return Warning(2, "不能为空");
            }
            else
            {
                double value;
                if (_numeric && !double.TryParse(text, out value))
                    return Warning(1, _integer ? "必须是整数" : "必须是数字");
                if (_numeric)
                {
                    // For the integer check, 3.0 passes as 3 and 3.5 fails. For the range check,
                    // with min:0 and max:100 the text 150 gives 必须在0与100之间, and a missing bound
                    // shows as ∞.
                    double.TryParse(text, out value);
                    if (_integer && Math.Floor(value) != value)
                        return Warning(1, "必须是整数");
                    if ((_min.HasValue && value < _min.Value) || (_max.HasValue && value > _max.Value))
                        return Warning(0, string.Format("必须在{0}与{1}之间", _min.HasValue ? _min.Value.ToString() : "-∞", _max.HasValue ? _max.Value.ToString() : "∞"));
                }
                foreach (var rule in globalRules)
                    if (!rule.IsValid(text))
                        return rule.ErrorMessage;
            }
            // Text rules run for blank text as well, so a predicate has to accept an empty string
            // where blank is allowed.
            foreach (var rule in _rules)
                if (!rule.Item1(text))
                    return rule.Item2;
            // Among failed pre-evaluated rules the lowest level wins, and OrderBy is stable, so
            // rules of equal level keep the order they were added.
            var failed = _customRules.Where(r => !r.Item1).OrderBy(r => r.Item2).FirstOrDefault();
            return failed == null ? null : failed.Item3;
        }
    }
}
