namespace JALNENIA.BIM.RevitToolBox
{
    using System;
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
        /// Called when [drop down].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnDropDown(EventArgs e)
        {
            // The width is set before the base call so the list opens at the new width.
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
