namespace JALNENIA.BIM.RevitToolBox
{
    using System.Windows.Forms;
    using System.Reflection;
    /// <summary>
    /// An editable cell that hosts a DataGridViewComboBoxExEditingControl which is a specialized
    /// <see cref="System.Windows.Forms.ComboBox"/> control that proxies the ComboBox's items
    /// for use in the <see cref="System.Windows.Forms.DataGridView"/>
    /// </summary>
    public class DataGridViewComboBoxExCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex,
            object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base call attaches the editing control, so it must run before
            // DataGridView.EditingControl is read.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var ctl =
                DataGridView.EditingControl
                as DataGridViewComboBoxExEditingControl;
            if (!(ctl is null))
            {
                ctl.EditingControlRowIndex = rowIndex;
                ctl.Items.Clear();
                ctl.Text = (string)initialFormattedValue;
                //ADDING for combobox item list
                var items = (object[])OwningColumn.GetType().GetProperty("Items",
                    BindingFlags.Public | BindingFlags.Instance).GetValue(OwningColumn, null);

                // The owning column must expose a public instance Items property that returns
                // object[]. Its entries are appended to the box's list.
                foreach (var item in items)
                {   //ADDING for combobox item list
                    ctl.Items.Add(item);
                }
                // Places the caret after the text with nothing selected.
                ctl.SelectionStart = ctl.Text.Length;
                ctl.SelectionLength = 0;
            }
        }
        public override System.Type EditType => typeof(DataGridViewComboBoxExEditingControl);
        public override System.Type ValueType => typeof(string);
        /// <summary>
        /// This text is shown in the new-row cell.
        /// </summary>
        public override object DefaultNewRowValue => "New value";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataGridViewComboBoxExCell()
            : base()
        {
        }
    }
}
