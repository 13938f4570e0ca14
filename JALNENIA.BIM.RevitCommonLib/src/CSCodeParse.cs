using System;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Wraps a code snippet as the body of ClassMethod in a generated class with a random name and
    /// compiles it in memory on construction. Error holds the first compile error or exception
    /// message.
    /// </summary>
    public class CSCodeParse
    {
        private const string _NameSpace = "JALNENIA.BIM.RevitCommonLib";
        private const string _ClassNamePrex = "IxreZo_";
        private string _ClassName = "";
        private System.CodeDom.Compiler.CodeDomProvider _CodeProvider = null;
        private string _strCode = "";
        private Assembly _GenAssembly = null;
        private object _classInstance = null;

        private MethodInfo _method = null;

        public string Error { get; private set; }


        /// <summary>
        /// Only System, System.Data and System.Core are referenced, so snippets that need other
        /// assemblies fail to compile. On failure _classInstance stays null.
        /// </summary>
        private void Compile()
        {
            Error = "";
            try
            {
                _CodeProvider = new Microsoft.CSharp.CSharpCodeProvider();

                CompilerParameters objCompileParameters = new CompilerParameters();



                objCompileParameters.ReferencedAssemblies.Add("System.dll");
                objCompileParameters.ReferencedAssemblies.Add("System.Data.dll");
                objCompileParameters.ReferencedAssemblies.Add("System.Core.dll");

                objCompileParameters.GenerateInMemory = true;
                CompilerResults cr = _CodeProvider.CompileAssemblyFromSource(objCompileParameters, _strCode);

                if (cr.Errors.HasErrors)
                {
                    Error = cr.Errors[0].ErrorText;
                    return;
                }
                _GenAssembly = cr.CompiledAssembly;
                _classInstance = _GenAssembly.CreateInstance(_ClassName);

            }
            catch (Exception e)
            {
                Error = e.Message;
            }
        }
        /// <summary>
        /// MapParameters reaches the snippet as the object parameter reserve. A null return means
        /// either failure or a snippet that returned null; Error tells them apart.
        /// </summary>
        public object Run(Dictionary<string, object> MapParameters = null)
        {
            Error = null;
            try
            {

                if (_method == null)
                    _method = _classInstance.GetType().GetMethod("ClassMethod");

                return FastMethodInvoker.GetMethodInvoker(_method)(_classInstance, new object[] { MapParameters });
            }
            catch (Exception err)
            {
                Error = err.Message;
            }
            return null;
        }

        /// <summary>
        /// The snippet is pasted verbatim between the method braces, with only "using System;" in
        /// scope, and is followed by "return null;". A snippet may return its own value.
        /// </summary>
        public CSCodeParse(string strCode)
        {
            string className = _ClassNamePrex + StrRandomUtil.GetStringRandom();

            StringBuilder strb = new StringBuilder();
            strb.AppendLine("using System;");
            strb.AppendLine("namespace " + _NameSpace);
            strb.AppendLine("{");
            strb.AppendLine("public class " + className);
            strb.AppendLine("{");
          
            strb.AppendLine("public object ClassMethod(object reserve)");
            strb.AppendLine("{");
            strb.AppendLine(strCode);
            strb.AppendLine("return null;");
            strb.AppendLine("}");
            strb.AppendLine("}");
            strb.AppendLine("}");
           
            
            this._strCode = strb.ToString();
            // Must equal namespace plus class name, or CreateInstance returns null.
            _ClassName = _NameSpace + "." + className;
            Compile();
        }

        /// <summary>
        /// Names met in the formula, as the caller wrote them; an entry holding "Error" is the formula's error.
        /// </summary>
        public List<string> _ParametersStackINNER { get; } = new List<string>();

        /// <summary>
        /// The field names among them, once each.
        /// </summary>
        public List<string> FieldNameParametersStackINNER { get; } = new List<string>();

        public List<string> Parameters { get { return FieldNameParametersStackINNER; } }

        private string _formula = "";

        /// <summary>
        /// Reads a formula whose fields, bare or in brackets, are the identifiers that strCalcCode declares ("var X = 0"; the
        /// entries that are no identifiers are skipped). Each field becomes the NCalc parameter [name], with the name EN2LZ5
        /// hid decoded; a function name (followed by "(") and the NCalc words and/or/not/true/false stay. Any other name, or
        /// a formula that NCalc cannot parse, is an error.
        /// </summary>
        public CSCodeParse(string strCalcCode, string strFormula)
        {
            var declared = new HashSet<string>(Regex.Matches(strCalcCode, @"var\s+([A-Za-z_]\w*)\s*=").Cast<Match>().Select(m => m.Groups[1].Value));
            var words = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "and", "or", "not", "true", "false" };
            // Strings ('...') are kept as written; a name may also stand in brackets ([...]).
            _formula = Regex.Replace(strFormula, @"'[^']*'|\[[^\]]*\]|(?<![\w.])[A-Za-z_\u4e00-\u9fff]\w*(?=\s*(\()?)", m =>
            {
                string name = m.Value.TrimStart('[').TrimEnd(']');
                if (name[0] == '\'' || m.Groups[1].Success || (m.Value[0] != '[' && words.Contains(name))) return m.Value;
                if (!declared.Contains(name))
                {
                    _ParametersStackINNER.Add("Error: 未知的字段名“" + name + "”");
                    return name;
                }
                string field = Nd.LZ52EN(name) ?? name;
                _ParametersStackINNER.Add(field);
                if (!FieldNameParametersStackINNER.Contains(field)) FieldNameParametersStackINNER.Add(field);
                return "[" + field + "]";
            });
            if (!_ParametersStackINNER.Any(x => x.Contains("Error")))
            {
                var check = new NCalc.Expression(_formula);
                if (check.HasErrors()) _ParametersStackINNER.Add("Error: " + check.Error);
            }
        }

        /// <summary>
        /// The formula for NCalc, fields written as [name].
        /// </summary>
        public string GetFormula()
        {
            return _formula;
        }
}

}
