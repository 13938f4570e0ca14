namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// ComboBox that autosizes the width of the drop down list based on the width
    /// of it contents.
    /// </summary>
    /// <remarks>Can be a base class to your ComboBoxes as well as used via Drag and Drop</remarks>
    public class AutoSizeComboBox : ComboBox
    {
        /// <summary>
        /// 下拉列表宽度的调整方式。
        /// </summary>
        [DefaultValue(AutoSizeMode.Current)]
        public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.Current;

        /// <summary>
        /// 显示的属性名（同DisplayMember）。
        /// </summary>
        public string DisplayName
        {
            get { return DisplayMember; }
            set { DisplayMember = value; }
        }

        /// <summary>
        /// 选中值对应的属性名（同ValueMember）。
        /// </summary>
        public string SelectedMatchingPropertyName
        {
            get { return ValueMember; }
            set { ValueMember = value; }
        }

        /// <summary>
        /// 下拉列表中显示的属性及其标题（属性名, 标题）；有时每项显示为“标题:值”的组合。
        /// </summary>
        public List<Tuple<string, string>> DataNamesMapping { get; } = new List<Tuple<string, string>>();

        /// <summary>
        /// 组合框的文字（同Text）。
        /// </summary>
        public string ComboText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// “无”项的名字：不为空时列表第一项为该项（SetItem时加入）。
        /// </summary>
        public string NoneItemName { get; set; }

        /// <summary>
        /// 用给定的对象填充列表，按displayMember属性显示。
        /// </summary>
        public void SetItem(IEnumerable items, string displayMember)
        {
            // Bound as the data source, so that SelectedValue is the chosen object.
            var list = new List<object>();
            if (!string.IsNullOrEmpty(NoneItemName))
                list.Add(NoneItemName);
            foreach (var item in items)
                list.Add(item);
            DisplayMember = displayMember;
            DataSource = list;
            if (Items.Count > 0)
                SelectedIndex = 0;
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            base.OnFormat(e);
            if (DataNamesMapping.Count > 0 && e.ListItem != null && !(e.ListItem is string))
            {
                var parts = new List<string>();
                foreach (var map in DataNamesMapping)
                {
                    var descriptor = TypeDescriptor.GetProperties(e.ListItem)[map.Item1];
                    if (descriptor != null)
                        parts.Add(map.Item2 + ":" + descriptor.GetValue(e.ListItem));
                }
                e.Value = string.Join("  ", parts.ToArray());
            }
        }

        /// <summary>
        /// Called when [drop down].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnDropDown(EventArgs e)
        {
            // The width is set before the base call so the list opens at the new width.
            if (AutoSizeMode == AutoSizeMode.Current)
                AdjustComboBoxDropDownListWidth();
            base.OnDropDown(e);
        }

        /// <summary>
        /// Adjusts the width of the combo box drop down list the the maximum string
        /// length in the items.
        /// </summary>
        private void AdjustComboBoxDropDownListWidth()
        {
            int maxWidth = 0;
            int temp = 0;
            // A temporary Label measures each display string through PreferredWidth, using the
            // Label's own font.
            Label label1 = new Label();

            foreach (var obj in Items)
            {
                label1.Text = GetDisplayString(obj, DisplayMember);
                temp = label1.PreferredWidth;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            label1.Dispose();
            // The width follows the widest item and can end up narrower than the box itself.
            this.DropDownWidth = maxWidth;
        }

        /// <summary>
        /// Gets the object display string based on the object and display member.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The formatted display string</returns>
        /// <remarks>Lets you build a string to measure based on a display member property
        /// name.  This is internally done by building a string just like the ComboBox
        /// does which has ComboBox.FilterItemOnProperty which is private and not
        /// accessible</remarks>
        private string GetDisplayString(object item, string propertyName)
        {
            // Follows the ComboBox display rules. With no display member the item's ToString is
            // used, and an unknown property name falls back to the item itself. A null property
            // value shows as empty.
            if (string.IsNullOrEmpty(propertyName))
            {
                return item.ToString();
            }

            var descriptor =
                TypeDescriptor.GetProperties(item)[propertyName];

            object value;
            if (descriptor != null)
            {
                value = descriptor.GetValue(item);
            }
            else
            {
                value = item;
            }

            return value == null
                   ? String.Empty
                   : value.ToString();
        }
    }
}
