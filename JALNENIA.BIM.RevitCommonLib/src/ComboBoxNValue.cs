/*
 * Combo box item pairing a display name with an ElementId; ToString returns Name so the list shows
 * it.
 */
using Autodesk.Revit.DB;

namespace LBox
{
    /// <summary>
    /// 下拉框的项：显示名称与元素 Id。
    /// </summary>
    public class ComboBoxNValue
    {
        public ComboBoxNValue(string name, ElementId value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public ElementId Value { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
