/*
 * Pairs a display text with any object as a normal item of the grouped drop-down list, and exposes
 * that object as an element type when it is one.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.Revit.Operations
{
    /// <summary>
    /// 下拉框中的一项：显示的文字及其对象（族类型）。作为分组下拉框的普通项显示。
    /// </summary>
    public class ComboBoxObject : JALNENIA.BIM.RevitCommonLib.GroupComboBoxItem
    {
        public ComboBoxObject(string text, object value) : base(text)
        {
            Value = value;
        }

        /// <summary>
        /// 项的对象。
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// 项的族类型（对象不是族类型时为null）。
        /// </summary>
        public ElementType Type
        {
            // The as-cast yields null instead of throwing for values that are not ElementType, so
            // callers must check Type before using it.
            get { return Value as ElementType; }
        }

        /// <summary>
        /// 鼠标停留时的提示文字。
        /// </summary>
        public string ToolTipText { get; set; }
    }
}
