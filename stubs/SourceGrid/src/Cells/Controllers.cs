// Replacement of SourceGrid's cell controllers (the library is not served here): the handlers that the grid calls when the user acts on a cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    /// <summary>Does nothing; a controller overrides the acts it handles.</summary>
    public class ControllerBase
    {
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e)
        {
        }

        /// <summary>The focus is about to leave the cell; e.Cancel keeps it there.</summary>
        public virtual void OnFocusLeaving(CellContext sender, CancelEventArgs e)
        {
        }

        /// <summary>The user changed the cell's value.</summary>
        public virtual void OnValueChanged(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnClick(CellContext sender, EventArgs e)
        {
        }
    }

    /// <summary>The controllers that a grid calls for every cell, after the cell's own.</summary>
    public class ControllerContainer
    {
        internal readonly List<ControllerBase> Controllers = new List<ControllerBase>();

        public void AddController(ControllerBase controller) => Controllers.Add(controller);
    }
}
