namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A specialized <see cref="System.Windows.Forms.ComboBox"/> that serves as the editing control
    /// of a <see cref="System.Windows.Forms.DataGridView"/> cell.
    /// </summary>
    public class DataGridViewComboBoxExEditingControl : ComboBox, IDataGridViewEditingControl
    {
        #region IDataGridViewEditingControl
        #region protected variables
        /// <summary>
        /// Holds the row index of the cell being edited e.g. when <see cref="EditingControlFormattedValue"/> is used
        /// </summary>
        protected int rowIndex;
        /// <summary>
        /// Holds the enclosing <see cref="System.Windows.Forms.DataGridView"/> instance
        /// </summary>
        protected DataGridView dataGridView;
        /// <summary>
        /// Indicates if the value of the control has persisted to the cell
        /// </summary>
        protected bool valueChanged;
        #endregion
        #region events
        /// <summary>
        /// Determines if the value of the cell has changed and will trigger a paint event for this 
        /// control on the parent <see cref="System.Windows.Forms.DataGridView"/>
        /// </summary>
        /// <param name="e">Any relevant arguments to the text changes</param>
        /// <remarks>Updates the value of the cell when the text changes.</remarks>
        protected override void OnTextChanged(EventArgs e)
        {
            // The value is marked changed before notifying, so the grid sees the edit as dirty
            // when the text is pushed to the cell.
            valueChanged = true;
            NotifyDataGridViewOfValueChange();
            base.OnTextChanged(e);
        }
        /// <summary>
        /// Notifies the <see cref="System.Windows.Forms.DataGridView"/> of changes to this control's state.  
        /// </summary>
        private void NotifyDataGridViewOfValueChange()
        {
            // With no grid attached, or outside edit mode, text changes are not written to any
            // cell.
            if (EditingControlDataGridView is null || EditingControlDataGridView.IsCurrentCellInEditMode == false)
            {
                return;
            }
            // The current column's cell at the edited row must be a DataGridViewComboBoxExCell, or
            // this cast throws.
            var cell = (DataGridViewComboBoxExCell)EditingControlDataGridView[EditingControlDataGridView.CurrentCell.ColumnIndex, rowIndex];

            cell.Value = Text;

            // A DropDownList box accepts only listed entries, so the cell is marked read-only in
            // that style.
            cell.ReadOnly = this.DropDownStyle == ComboBoxStyle.DropDownList;
        }
        #endregion
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The base event fires first, and then the cell receives the newly selected text.
            base.OnSelectedIndexChanged(e);
            NotifyDataGridViewOfValueChange();
        }
        #region  functions

        /// <summary>
        /// Gets the current mouse cursor for this control
        /// </summary>
        public Cursor EditingPanelCursor => Cursor;

        /// <summary>
        /// Gets or sets the owning <see cref="System.Windows.Forms.DataGridView"/> for this control
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get => dataGridView;
            set => dataGridView = value;
        }
        /// <summary>
        /// Sets or gets the formatted value of the <see cref="System.Windows.Forms.DataGridView"/> cell that hosts
        /// this control.  This is primarily used to set the display string.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get => GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            // Only strings are accepted here. Any other value type throws InvalidCastException.
            set => Text = (string)value;
        }
        /// <summary>
        /// Returns the formatted value of the control, which is its text.
        /// </summary>
        /// <param name="context">The data error context.</param>
        /// <returns>The text of the control.</returns>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => Text;

        /// <summary>
        /// Claims every key, so arrows and Enter go to the combo box instead of moving between
        /// cells.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
            => true;

        /// <summary>
        /// Prepares the cell to be edited when the state of the parent <see cref="System.Windows.Forms.DataGridView"/>
        /// indicaes that an editor control needs to be visible.
        /// </summary>
        ///<param name="selectAll">If true, this indicates that all the text should be highlighted.</param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectAll();
            }
        }

        /// <summary>
        /// With false, the editing control keeps its position when the value changes.
        /// </summary>
        public virtual bool RepositionEditingControlOnValueChange => false;

        public int EditingControlRowIndex
        {
            get => rowIndex;
            set => rowIndex = value;
        }
        /// <summary>
        /// Applies the cell style to the hosted control instance
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // ComboBox rejects a transparent BackColor, so a transparent cell style is skipped.
            // Nothing is applied in the designer or before the control has a parent.
            if (dataGridViewCellStyle.BackColor.Equals(Color.Transparent)
                || DesignMode
                || Parent is null)
            {
                return;
            }
            BackColor = dataGridViewCellStyle.BackColor;
            // The parent is the grid's editing panel. It gets the same color so no edge of another
            // color shows around the box.
            Parent.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Determines if the value state of this control has changed, TRUE indicates changed, FALSE indicates otherwise.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }
        #endregion
        #endregion
        public DataGridViewComboBoxExEditingControl()
        {
        }
    }
}
