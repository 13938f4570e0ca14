// Replacement of ReoGrid's undoable hide and unhide actions (the library is not served here): the project subclasses them and
// gives each its own Do, Undo and GetName.
namespace unvell.ReoGrid.Actions
{
    public abstract class HideColumnsAction
    {
        public abstract void Do();
        public abstract void Undo();
        public abstract string GetName();
    }

    public abstract class HideRowsAction
    {
        public abstract void Do();
        public abstract void Undo();
        public abstract string GetName();
    }

    public abstract class UnhideColumnsAction
    {
        public abstract void Do();
        public abstract void Undo();
        public abstract string GetName();
    }

    public abstract class UnhideRowsAction
    {
        public abstract void Do();
        public abstract void Undo();
        public abstract string GetName();
    }
}
