/*
 * Holds the data for a two-level combo. Each GroupComboInfo has a group entry and its sub-items,
 * and each sub-item has a display name and the object it stands for. GetSelectedObject reads that
 * object back from the sub-item combo.
 */
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 一个分组及其子项
    /// </summary>
    public class GroupComboInfo
    {
        public GroupComboItem Group { get; } = new GroupComboItem();
        public List<ExGroupComboItem> List { get; } = new List<ExGroupComboItem>();
    }

    /// <summary>
    /// 分组下拉框的子项
    /// </summary>
    public class ExGroupComboItem
    {
        public string Name { get; set; }

        /// <summary>
        /// 子项代表的对象
        /// </summary>
        public object Tag { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 分组下拉框的数据: 各分组与其子项
    /// </summary>
    public class GroupComboDataAdapter
    {
        public GroupComboDataAdapter(List<GroupComboInfo> infos)
        {
            // Keeps the caller's list itself, so later changes to it show here.
            Infos = infos;
        }

        public List<GroupComboInfo> Infos { get; private set; }
    }

    /// <summary>
    /// 分组下拉框的取值
    /// </summary>
    public static class GroupCmb
    {
        /// <summary>
        /// 所选子项代表的对象
        /// </summary>
        public static object GetSelectedObject(GroupCombo groupCombo)
        {
            // Null when nothing is selected or the selected item is not an ExGroupComboItem.
            return (groupCombo.CmbSubItem.SelectedItem as ExGroupComboItem)?.Tag;
        }
    }
}
