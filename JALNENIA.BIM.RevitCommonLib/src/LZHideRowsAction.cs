using System;

using Autodesk.Revit.DB;

using unvell.ReoGrid;
using unvell.ReoGrid.Actions;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Overrides Do, Undo and GetName of ReoGrid's HideRowsAction. The grid calls Undo after Do, so
    /// Undo has to bring back exactly the rows Do hid.
    /// </summary>
    public class LZHideRowsAction : HideRowsAction
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Do()
        {
            throw new System.ApplicationException();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetName()
        {
            // GetName supplies the text ReoGrid shows for this action in its undo and redo
            // history.
            throw new System.ApplicationException();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Undo()
        {
            throw new System.ApplicationException();
        }
    }
}
