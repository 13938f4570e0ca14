// Replacement of SourceGrid's cells (the library is not served here): a cell keeps its value, view, editor, spans and controllers; the grid that holds it shows it.
using System;
using System.Collections.Generic;

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        string DisplayText { get; }
        Views.IView View { get; set; }
        void AddController(Controllers.ControllerBase controller);
    }

    /// <summary>A cell; without an editor the user can't change it.</summary>
    public class Cell : ICell
    {
        object value;
        Views.IView view = new Views.Cell();
        int rowSpan = 1, columnSpan = 1;
        internal readonly List<Controllers.ControllerBase> Controllers = new List<Controllers.ControllerBase>();
        /// <summary>The row that holds the cell, through which a change reaches the grid's display.</summary>
        internal Row Row;

        public Cell(object value)
        {
            this.value = value;
        }

        /// <summary>An editable cell whose edited text is converted to type.</summary>
        public Cell(object value, Type type) : this(value, new Editors.EditorBase(type))
        {
        }

        public Cell(object value, Editors.EditorBase editor) : this(value)
        {
            Editor = editor;
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }

        public virtual string DisplayText => value?.ToString() ?? "";

        public Views.IView View
        {
            get { return view; }
            set { view = value; Changed(); }
        }

        public Editors.EditorBase Editor { get; set; }

        public int RowSpan
        {
            get { return rowSpan; }
            set { rowSpan = Math.Max(1, value); Changed(); }
        }

        public int ColumnSpan
        {
            get { return columnSpan; }
            set { columnSpan = Math.Max(1, value); Changed(); }
        }

        public void AddController(Controllers.ControllerBase controller) => Controllers.Add(controller);

        internal virtual bool Editable => Editor != null;

        void Changed() => Row?.Grid?.Touch();
    }

    /// <summary>A heading cell, shown with the column-header view.</summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value)
        {
            View = new Views.ColumnHeader();
        }
    }

    /// <summary>A check box: its value is true or false, and a click of the user toggles it.</summary>
    public class CheckBox : Cell
    {
        readonly string caption;

        public CheckBox(string caption, bool value) : base(value)
        {
            this.caption = caption;
        }

        public override string DisplayText => caption ?? "";

        internal override bool Editable => true;
    }
}
