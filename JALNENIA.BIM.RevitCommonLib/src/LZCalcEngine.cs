/*
 * Evaluates a formula over named field values by rewriting it and passing it to NCalc, reporting
 * problems through ErrorMessage and through result strings that contain "#". Construction runs
 * InitLZCalcEngine, which maps field names found in the formula to inner names and has CSCodeParse
 * check the formula. On success it builds the NCalc Expression, with RevitToNcalc handling
 * function calls. Callers then supply values with AddFieldNameAndValue and call Evaluate; values
 * and results are converted to decimal or string according to the one FieldType given at
 * construction. AutoTest re-initializes the engine with sample values from the column list,
 * evaluates once, and restores ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NCalc;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 自定义表达式计算引擎
    /// 兼容Revit表达式
    /// </summary>
    public class LZCalcEngine
    {
        /// <summary>
        /// Keys are text replaced in the formula and values are their replacements; every value
        /// also becomes one "var &lt;value&gt; = 0" declaration in the code passed to CSCodeParse.
        /// </summary>
        Dictionary<string, string> _FieldMapsToInner;
        FieldType _type;                //所有数据的类型
        string _calcFormulaInner;       //合法的表达式
        Expression _expNcalc = null;    //借用第三方包：A Math Expression Evaluator for .NET
        CSCodeParse _csCodeParse = null;    //表达式中用到的代码
        string _strErrorInner = "";     //生成合法表达式的错误信息。
        /// <summary>
        /// Raw values passed to AddFieldNameAndValue, keyed by field name; InitLZCalcEngine
        /// replaces it with an empty dictionary, and a repeated name makes Add throw.
        /// </summary>
        Dictionary<string, object> _ParametersInner;
        List<LZColumnDefine> _calcFieldsList;

        /// <summary>
        /// Keeps the column list, which AutoTest needs; the name-list constructor makes it from the names.
        /// </summary>
        public LZCalcEngine(string calcFormula,FieldType type, List<LZColumnDefine> calcFieldsList = null)
        {
            _calcFieldsList = calcFieldsList;
            InitLZCalcEngine(calcFormula, type, calcFieldsList == null ? null : calcFieldsList.ConvertAll(col => col.ColumnName));
        }
        public LZCalcEngine(string calcFormula, FieldType type, List<string> calcFieldNamesList = null)
        {
            _calcFieldsList = calcFieldNamesList == null ? null : calcFieldNamesList.ConvertAll(name => new LZColumnDefine { ColumnName = name });
            InitLZCalcEngine(calcFormula, type, calcFieldNamesList);
        }
        void InitLZCalcEngine(string calcFormula, FieldType type, List<string> calcFieldNamesList = null)
        {
            _type = type;

            // Collects the characters from GetInvalidateFiledsChars that do not occur in the
            // formula; if any is a letter a-z in either case, a warning is stored but construction
            // continues.
            var condition = LZDataDefine.GetInvalidateFiledsChars().ToCharArray().Where(c => !calcFormula.Contains(c));
            var isAlpha = (from condi in condition where Char.ToLower(condi) >= 'a' && Char.ToLower(condi) <= 'z' select condi).Count() != 0;
            if (isAlpha)
            {
                ErrorMessage = "字段名中包含不是大写字母的字符，计算可能会非预期的出错。";
            }
            // Each absent character is mapped to itself, so it still gets a zero declaration in
            // the generated code; the Replace call leaves the formula unchanged.
            condition = LZDataDefine.GetInvalidateFiledsChars().ToCharArray().Where(c => !calcFormula.Contains(c));
            _FieldMapsToInner = new Dictionary<string, string>();
            foreach (var condi in condition)
            {
                var str = Char.ToString(condi);
                _FieldMapsToInner.Add(str, str);
                calcFormula = calcFormula.Replace(str, str);
            }
            if (calcFieldNamesList != null)
            {
                // Matching is by substring, and the longest names are replaced first.
                var okFields = from name in calcFieldNamesList where calcFormula.Contains(name) orderby name.Length descending select new { name = name, value = Nd.EN2LZ5(name) };
                // Example: with fields A and AB in "AB+A", AB is turned whole into its inner name
                // before A is looked for. A field name listed twice makes Add throw
                // ArgumentException.
                foreach (var condi in okFields)
                {
                    _FieldMapsToInner.Add(condi.name, condi.value);
                    calcFormula = calcFormula.Replace(condi.name, condi.value);
                }
            }
            // Joins the declarations with semicolons into the strCalcCode template, e.g. "var A =
            // 0;var B = 0"; Aggregate throws InvalidOperationException if the map is empty.
            var CalcCodes = string.Format(CSBaseCode.strCalcCode, (from key in _FieldMapsToInner.Keys select "var " + _FieldMapsToInner[key] + " = " + "0").Aggregate((x, y) => x + ";" + y));
            _csCodeParse = new CSCodeParse(CalcCodes, calcFormula);
            // CSCodeParse reports problems as stack entries containing "Error"; the first one
            // becomes ErrorMessage and no NCalc expression is built, so Evaluate later returns
            // "#NoEnoughParams".
            var codeError = _csCodeParse._ParametersStackINNER.Find(x => x.Contains("Error"));
            if (codeError != null)
            {
                ErrorMessage = codeError;           //语法错误
            }
            else
            {
                calcFormula = _csCodeParse.GetFormula();

                // The rewritten formula must contain at least one bracket or arithmetic operator;
                // a bare value such as "5" or a lone field name is rejected.
                var condition1 = new string[] { "(", ")", "+", "-", "*", "/", "[", "]" };
                var isValid = (from condi in  condition1 where calcFormula.Contains(condi) select condi).Count() != 0;
                if (!isValid)
                {
                    ErrorMessage = "巡测表达式时出现非法字符。";
                }
                else
                {
                    _calcFormulaInner = calcFormula;
                    _expNcalc = new Expression(_calcFormulaInner);
                    // Function calls in the formula are routed to RevitToNcalc, which sets a
                    // result for any function name.
                    _expNcalc.EvaluateFunction += RevitToNcalc;
                    CalcIsOK = true;
                }
            }
            // Created last, so it is empty both after construction and after AutoTest's
            // re-initialization.
            _ParametersInner = new Dictionary<string, object>();
        }

        public void AddFieldNameAndValue(string FieldName, object FieldValue)
        {
            _ParametersInner.Add(FieldName, FieldValue);
            // Only names that CSCodeParse found as fields in the formula reach NCalc; other names
            // are kept only in _ParametersInner.
            if (_expNcalc != null && _csCodeParse.FieldNameParametersStackINNER.Contains(FieldName))
            {
                var valueString = FieldValue.ToStringTrimed();
                // Each value is converted from its trimmed string form: through ToForceDecimal for
                // Number, otherwise passed as that string.
                switch (_type)
                {
                    case FieldType.Number:
                        _expNcalc.Parameters[FieldName] = Nd.ToForceDecimal(valueString);
                        break;
                    default:
                        _expNcalc.Parameters[FieldName] = valueString;
                        break;
                }
            }
        }

        /// <summary>
        /// Set true only when the NCalc expression is built; nothing sets it back to false.
        /// </summary>
        public bool CalcIsOK { get; private set; }
        /// <summary>
        /// The field names that the formula uses.
        /// </summary>
        public List<string> ParameterNameList { get { return _csCodeParse.Parameters; } }
        public string ErrorMessage { get { return _strErrorInner; } private set { _strErrorInner = value; } }

        /// <summary>
        /// The name is lowercased, so IF, If and if all match.
        /// </summary>
        void RevitToNcalc(string name, FunctionArgs arg)
        {
            var Function = name.ToLower();
            var paraCount = arg.Parameters.Length;
            switch (Function)
            {
                case "if":
                    if (paraCount != 3)
                    {
                        arg.Result = "#ParameterError";
                    }
                    else
                    {
                        // Only the condition and the chosen branch are evaluated; a condition that
                        // is not exactly bool, such as the number 1, gives #TypeError.
                        var ret1 = arg.Parameters[0].Evaluate();
                        if (ret1.GetType() == typeof(bool))
                        {
                            if ((bool)ret1 == true)
                            {
                                arg.Result = arg.Parameters[1].Evaluate();
                            }
                            else
                            {
                                arg.Result = arg.Parameters[2].Evaluate();
                            }
                        }
                        else
                        {
                            arg.Result = "#TypeError";
                        }
                    }
                    break;
                case "round":
                    if (paraCount != 1 && paraCount != 2)
                    {
                        arg.Result = "#ParameterError";
                    }
                    else
                    {
                        var ret1 = arg.Parameters[0].Evaluate();
                        // Both arguments go through Nd.INt on their trimmed string form;
                        // Math.Round then rounds midpoints to even by default, and the second
                        // argument is cast to int as the digit count.
                        var test1 = Nd.INt(ret1.ToStringTrimed());
                        if (paraCount == 1)
                        {
                            arg.Result = Math.Round(test1);
                        }
                        else
                        {
                            var ret2 = arg.Parameters[1].Evaluate();
                            var test2 = Nd.INt(ret2.ToStringTrimed());
                            arg.Result = Math.Round(test1, (int)test2);
                        }
                    }
                    break;
                default:
                    // Any function other than if and round gets this error string as its result.
                    arg.Result = "#FuntionNameError";
                    break;
            }
            // Maps the error codes to messages; any other string containing "#", such as a text
            // value, sets ErrorMessage to empty.
            if (arg.Result.GetType() == typeof(string) && arg.Result.ToString().Contains("#"))
            {
                var ret = "";
                switch (arg.Result)
                {
                    case "#ParameterError":
                        ret = "参数个数有误";
                        break;
                    case "#TypeError":
                        ret = "参数类型有误";
                        break;
                    case "#FuntionNameError":
                        ret = "函数名不正确";
                        break;
                    default:
                        break;

                }
                ErrorMessage = ret;
            }
        }

        public object Evaluate()
        {
            if (_expNcalc != null)           //如果CalcFormula解析报告有错，那么就不需要计算了
            {
                var value = _expNcalc.Evaluate();
                // Errors are returned as values: "#Error" here, or "#NoEnoughParams" when no
                // expression was built; AutoTest detects them by the "#" character.
                if (Nd.IsError(value))
                {
                    return "#Error";
                }
                else
                {
                    // Number results are rebuilt from their string form by ToForceDecimal, Text
                    // results become strings, and other types are returned as NCalc produced them.
                    switch (_type)
                    {
                        case FieldType.Number:
                            return Nd.ToForceDecimal(value.ToString());
                        case FieldType.Text:
                            return value.ToString();
                        default:
                            return value;
                    }
                }
            }
            return "#NoEnoughParams";
        }

        /// <summary>
        /// 自动化测试
        /// </summary>
        /// <returns></returns>
        public bool AutoTest(out object result, out string ErrorMsg)
        {
            if (_expNcalc != null)           //如果CalcFormula解析报告有错，那么就不需要计算了
            {
                // Saved here and restored on each path out of this branch, so the test leaves
                // ErrorMessage as the caller saw it.
                var oldError = this.ErrorMessage;
                // _calcFieldsList must be non-null, or the query below throws
                // ArgumentNullException.
                _expNcalc.Parameters.Clear();
                // Reads the column list that the constructor kept.
                var eSense = (from n in _calcFieldsList where _csCodeParse.Parameters.Contains(n.ColumnName) select n).ToList();

                _ParametersInner.Clear();
                foreach (var e in eSense)
                {
                    // A column listed twice gets only one sample value.
                    if (!_ParametersInner.Keys.Contains(e.ColumnName))
                    {
                        // Each sample value is the absolute caption hash modulo 100, so it lies in
                        // 0..99, and columns with equal captions get equal values.
                        _ParametersInner.Add(e.ColumnName, Math.Abs(e.Caption.GetHashCode()) % 100);
                    }
                }

                // Copied because InitLZCalcEngine replaces _ParametersInner; the re-initialization
                // also rebuilds the parse and the NCalc expression from the stored rewritten
                // formula.
                var testParameters = new Dictionary<string, object>(_ParametersInner);
                InitLZCalcEngine(_calcFormulaInner, _type, _calcFieldsList.ConvertAll(col => col.ColumnName));
                foreach (string key in testParameters.Keys)
                {
                    AddFieldNameAndValue(key, testParameters[key]);
                }
                // InitLZCalcEngine does not clear ErrorMessage, so a message left from
                // construction or an earlier evaluation also leads to the failure branch.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    result = Evaluate();
                    // A "#" anywhere in the result, including one from a text value, counts as
                    // failure.
                    if (result.ToString().Contains("#"))
                    {
                        ErrorMsg = ErrorMessage;
                        ErrorMessage = oldError;
                        return false;
                    }
                    else
                    {
                        ErrorMsg = "";
                        ErrorMessage = oldError;
                        return true;
                    }
                }
                else
                {
                    result = null;
                    ErrorMsg = ErrorMessage;
                    ErrorMessage = oldError;
                    return false;
                }
            }
            // With no expression built, the test fails with an empty message and leaves
            // ErrorMessage as it was.
            result = null;
            ErrorMsg = "";
            return false;
        }
    }
}
