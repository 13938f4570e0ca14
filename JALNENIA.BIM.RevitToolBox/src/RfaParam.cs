/*
 * Holds one row of the parameter grid as plain text: the parameter group, name, display value, a
 * type label and any formula. RfaFile.GetParamInfo fills it.
 */
using System;

namespace JALNENIA.BIM.RevitToolBox
{
    public class RfaParam
    {
        string paramGroup;
        public string Group
        {
            get { return paramGroup; }
            set { paramGroup = value; }
        }
        string paramName;
        public string Name
        {
            get { return paramName; }
            set { paramName = value; }
        }
        string paramValue;
        public string Value
        {
            get { return paramValue; }
            set { paramValue = value; }
        }
        string paramType;
        /// <summary>
        /// Null unless the parameter is shared or an instance parameter.
        /// </summary>
        public string Type
        {
            get { return paramType; }
            set { paramType = value; }
        }
        string paramFormulor;
        public string Formulor
        {
            get { return paramFormulor; }
            set { paramFormulor = value; }
        }
    }
}
