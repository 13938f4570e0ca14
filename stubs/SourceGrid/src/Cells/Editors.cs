// Replacement of SourceGrid's cell editors (the library is not served here): what type an edited value becomes, and the choices of a drop-down list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SourceGrid.Cells.Editors
{
    /// <summary>Edits a cell's value as text converted to ValueType.</summary>
    public class EditorBase
    {
        internal EditorBase(Type valueType)
        {
            ValueType = valueType;
        }

        internal Type ValueType { get; }

        /// <summary>The user's text as a value of ValueType; throws FormatException when it is not one.</summary>
        internal object Convert(object text)
        {
            if (ValueType == null || text == null || ValueType.IsInstanceOfType(text)) return text;
            return System.Convert.ChangeType(text, ValueType);
        }
    }

    /// <summary>A drop-down list of standard values; exclusive: only those may be chosen.</summary>
    public class ComboBox : EditorBase
    {
        public ComboBox(Type valueType, ICollection standardValues, bool exclusive) : base(valueType)
        {
            StandardValues = standardValues.Cast<object>().ToList();
            Exclusive = exclusive;
        }

        internal List<object> StandardValues { get; }
        internal bool Exclusive { get; }
    }
}
