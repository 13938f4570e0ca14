using System;

using Autodesk.Revit.DB;

using unvell.ReoGrid;
using unvell.ReoGrid.Actions;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Overrides Do, Undo and GetName of ReoGrid's UnhideColumnsAction. The grid calls Undo after
    /// Do, so Undo has to hide again exactly the columns Do showed.
    /// </summary>
    public class LZUnhideColumnsAction : UnhideColumnsAction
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
